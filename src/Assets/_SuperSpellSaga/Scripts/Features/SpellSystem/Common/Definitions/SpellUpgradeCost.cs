/*
 * Serializable bundle of the three costs of one spell upgrade, with default values of 3 spell
 * points, 100 soft currency and 0 hero XP.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	[Serializable]
	public class SpellUpgradeCost
	{
		public int XpForHero;
		public int SpellPoints = 3;

		/// <summary>
		/// FormerlySerializedAs keeps values saved under "Coins" loading into SoftCurrency.
		/// </summary>
		[FormerlySerializedAs("Coins")] 
		public int SoftCurrency = 100;

		/// <summary>
		/// The parameter order (points, currency, XP) differs from the field declaration order, so
		/// check it at call sites.
		/// </summary>
		public void Set(int spellPoints, int softCurrency, int xpForHero)
		{
			SpellPoints = spellPoints;
			SoftCurrency = softCurrency;
			XpForHero = xpForHero;
		}
	}
}
