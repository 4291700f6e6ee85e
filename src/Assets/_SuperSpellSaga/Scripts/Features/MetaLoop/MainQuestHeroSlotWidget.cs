/*
 * Extends the quest hero slot with name and level labels. Setting a hero fills both after the base
 * slot update, and clearing the slot blanks both with the shared empty text.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
	public class MainQuestHeroSlotWidget : QuestHeroSlotWidget
	{
		[SerializeField]
		private LocalizedTextComponent heroNameTxt;
		[SerializeField]
		private LocalizedTextComponent heroLevelTxt;

		public override void SetHero(Character hero)
		{
			base.SetHero(hero);

			heroNameTxt.SetText(new LocalizedText(hero.CharacterDefinition.Details.CharacterName));
			// The hero's level is passed as the argument to the "label_heroLevel_questSlot"
			// localization key.
			heroLevelTxt.SetText(new LocalizedText("label_heroLevel_questSlot", hero.Level));
		}

		public override void ClearSlot()
		{
			base.ClearSlot();

			heroNameTxt.SetText(EmptyText.Instance);
			heroLevelTxt.SetText(EmptyText.Instance);
		}
	}
}
