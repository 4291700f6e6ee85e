/*
 * Maps an Elo rating to a match category from a serialized list of definitions.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Models
{
	[Serializable]
	public class MatchCategoryDatabase
	{
		[SerializeField]
		private MatchCategoryDefinition[] matchCategoryDefinitions;
		
		/// <summary>
		/// Scans from the end and returns the last definition whose MinElo is at most elo. The list
		/// is expected in ascending MinElo order. For example, with thresholds 0, 1000 and 2000, an
		/// Elo of 1500 returns index 1. If no threshold matches, the first definition is returned.
		/// </summary>
		public MatchCategoryDefinition GetMatchCategory(ObscuredInt elo) {
			var index = this.matchCategoryDefinitions.Length;
			
			while (index-- > 0)
				if (this.matchCategoryDefinitions[index].MinElo <= elo)
					return this.matchCategoryDefinitions[index];

			return this.matchCategoryDefinitions[0];
		}
	}
}
