/*
 * Serializable, read-only display data for one upgrade detail row: an icon, a title and a base
 * power value.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	[Serializable]
	public class SpellUpgradeDetailEntry
	{
		[SerializeField] private Sprite icon;

		[SerializeField] private string title;

		[SerializeField] private int basePower;

		public Sprite Icon => icon;
		public string Title => title;
		public int BasePower => basePower;
	}
}
