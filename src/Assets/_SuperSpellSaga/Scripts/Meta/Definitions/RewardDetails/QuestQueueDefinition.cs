/*
 * Asset that holds an ordered list of group ids as ObscuredInt values. The property hands out and
 * replaces the serialized list directly, without copying.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions.RewardDetails
{
	[CreateAssetMenu(fileName="QuestQueue_",
		 menuName="SuperSpellSaga/Meta/Rewards/Details/Quest Queue", order = 1)]
	public class QuestQueueDefinition : ADefinition
	{
		[SerializeField] private List<ObscuredInt> groupIdQueue;

		public List<ObscuredInt> GroupIdQueue
		{
			get { return groupIdQueue; }
			set { groupIdQueue = value; }
		}
	}
}
