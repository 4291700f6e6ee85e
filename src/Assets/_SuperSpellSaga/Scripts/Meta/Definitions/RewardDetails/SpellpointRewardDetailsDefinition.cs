/*
 * Spell point reward tuning asset: an unlock factor plus three ObscuredInt arrays for minimum
 * count, maximum count and bunch size.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions.RewardDetails
{
	[CreateAssetMenu(fileName="SpellpointRewardDetail_",
		 menuName="SuperSpellSaga/Meta/Rewards/Details/Spell Points Details", order = 1)]
	public class SpellpointRewardDetailsDefinition : ADefinition
	{
		[SerializeField] private ObscuredInt unlockFactor;
		/// <summary>
		/// The three arrays each start with four entries. The inspector can resize them, and the
		/// getters return the arrays themselves.
		/// </summary>
		[SerializeField] private ObscuredInt[] minCount = new ObscuredInt[4];
		[SerializeField] private ObscuredInt[] maxCount = new ObscuredInt[4];
		[SerializeField] private ObscuredInt[] bunchSize = new ObscuredInt[4];

		public ObscuredInt[] MinCount { get { return minCount; } }
		public ObscuredInt[] MaxCount { get { return maxCount; } }
		public ObscuredInt[] BunchSize { get { return bunchSize; } }
		
		public ObscuredInt UnlockFactor
		{
			get { return unlockFactor; }
			set { unlockFactor = value; }
		}
	}
}
