/*
 * Stores editor-set per-level XP and minimum Elo tables, and maps a character level to its XP
 * requirement.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Models
{
	[CreateAssetMenu(fileName = "CharacterLevelDefinition", menuName = "SuperSpellSaga/Characters/CharacterLevel - Definition", order = 1)]
	public class CharacterLevelDefinition : ADefinition
	{
		[SerializeField]
		private List<int> requiredLevelXpAmount;
		[SerializeField]
		private List<int> minEloPerLevel;

		public List<int> RequiredLevelXpAmount
		{
			get { return requiredLevelXpAmount;}
		}

		public ObscuredInt MaximalCharacterLevel
		{
			// One more than the XP entry count, so three entries give a maximum level of 4.
			get { return requiredLevelXpAmount.Count + 1; }
		}

		public List<int> MinEloPerLevel
		{
			get { return minEloPerLevel; }
		}

		public ObscuredInt GetRequiredXp(ObscuredInt targetLevel)
		{
			// Level n reads entry n-1, so with three entries levels 1 to 3 map to entries 0 to 2
			// and anything else returns 0.
			targetLevel--;

			if (targetLevel >= 0 && targetLevel < requiredLevelXpAmount.Count)
			{
				return requiredLevelXpAmount[targetLevel];
			}
			return 0;
		}
	}
}
