/*
 * Fills a hero-unlock panel from a Character: its localized name and subtitle, its animated
 * figure, and one icon per distinct mana type in its spell tree's mana drop cycle.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{
	public class HeroUnlockWidget : AWidget
	{
		[UnityEngine.SerializeField]
		private LocalizedTextComponent heroNameTxt;

		[UnityEngine.SerializeField]
		private LocalizedTextComponent heroSubtitleTxt;

		[UnityEngine.SerializeField]
		private AnimateableUICharacter heroAnchor;

		[UnityEngine.SerializeField]
		private Image[] manaTypeIcons;

		public void SetHero(Character character)
		{
			this.heroNameTxt.SetText(new LocalizedText(character.CharacterDefinition.Details.CharacterName));
			this.heroSubtitleTxt.SetText(new LocalizedText(character.CharacterDefinition.Details.CharacterSubtitle));

			this.heroAnchor.SetCharacter(character.CharacterDefinition);

			var manaTypeIcons = this.manaTypeIcons;
			// The drop cycle can list the same mana type several times and can hold null entries.
			// The set keeps each non-null type once, so a cycle of fire, water, fire yields two
			// icons.
			var manaTypes = new HashSet<ManaDefinition>();
			for (int i = 0; i < character.CharacterDefinition.SpellTree.ManaDropCycle.Length; i++)
			{
				ManaDefinition manaType = character.CharacterDefinition.SpellTree.ManaDropCycle[i];
				if (manaType != null)
				{
					manaTypes.Add(manaType);
				}
			}

			int index = 0;
			// Icons are filled from index 0 upward, one per distinct mana type, and the count of
			// distinct types is used as the number of slots filled.
			foreach (ManaDefinition manaType in manaTypes)
			{
				Image icon = manaTypeIcons[index];
				icon.sprite = manaType.UiIcon;
				index++;
			}
		}
		
	}
}
