/*
 * Stage asset: a name, point and map point values, an array of RewardDefinition for the stage, and
 * the MapSlotDefinition list for its map.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
	[CreateAssetMenu(fileName = "StageDefinition", menuName = "SuperSpellSaga/Meta/Stage - Definition", order = 1)]
	public class StageDefinition : ADefinition
	{
		[SerializeField] private string stageName;
		[SerializeField] private int points;
		[SerializeField] private int mapPoints;
		[SerializeField] private RewardDefinition[] stageRewards;
		[SerializeField] private List<MapSlotDefinition> mapSlots; 

		public string StageName { get { return stageName; } }
		
		/// <summary>
		/// Points and MapPoints have setters and can be changed at run time. The other members are
		/// read-only and return the serialized collections themselves.
		/// </summary>
		public int Points
		{
			get { return points; }
			set { points = value; }
		}

		public List<MapSlotDefinition> MapSlots { get { return mapSlots; } }

		public int MapPoints
		{
			get { return mapPoints; }
			set { mapPoints = value; }
		}

		public RewardDefinition[] StageRewards { get { return stageRewards; } }
	}
}
