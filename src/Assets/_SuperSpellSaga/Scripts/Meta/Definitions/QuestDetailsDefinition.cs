/*
 * Designer-authored quest settings stored as a ScriptableObject asset: hero slot lists, an icon
 * path, a group id, prices and slot limits. Numeric values use the anti-cheat ObscuredInt type,
 * which keeps them encoded in memory and converts implicitly to int when read.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using UnityEngine;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
	[CreateAssetMenu(fileName="QuestDetailsDefinition",
		 menuName="SuperSpellSaga/Meta/Rewards/Details/Quest Details", order = 1)]
	public class QuestDetailsDefinition : ADefinition
	{
		[SerializeField] private List<HeroSlotListDefinition> availableHeroSlots;
		[SerializeField] private ObscuredTypes.ObscuredInt groudId;

		[SerializeField] private string questIconAssetPath;

		[SerializeField] private ObscuredTypes.ObscuredInt totalSkipPrice = 0;

		[SerializeField] private ObscuredTypes.ObscuredInt startParalellPrice = 0;

		[SerializeField] private ObscuredTypes.ObscuredInt minSlots = 0;

		[SerializeField] private ObscuredTypes.ObscuredInt maxSlots = 0;
		
		/// <summary>
		/// The only property with a setter, so TotalSkipPrice is the one value here that code can
		/// change at run time.
		/// </summary>
		public ObscuredTypes.ObscuredInt TotalSkipPrice
		{
			get { return totalSkipPrice; }
			set { totalSkipPrice = value; }
		}

		public ObscuredTypes.ObscuredInt StartParalellPrice { get { return startParalellPrice; } }

		/// <summary>
		/// Returns the serialized list itself, not a copy, so changes made by callers alter the
		/// asset's data.
		/// </summary>
		public List<HeroSlotListDefinition> AvailableHeroSlots { get { return availableHeroSlots; } }

		public string QuestIconAssetPath { get { return questIconAssetPath; } }

		public ObscuredTypes.ObscuredInt MinSlots { get { return minSlots; } }

		public ObscuredTypes.ObscuredInt MaxSlots { get { return maxSlots; } }

		public ObscuredTypes.ObscuredInt GroudId { get { return groudId; } }
	}
}
