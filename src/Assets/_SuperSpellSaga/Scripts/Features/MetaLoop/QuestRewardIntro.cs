/*
 * The quest variant of the reward intro. Setup writes a localized line built from the main hero's
 * name and sex, creates that hero's UI spine prefab and puts it on the anchor.
 * Event_PlayHeroAnimation then plays the hero's quest-finished animation.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using HeroAnchor = Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets.HeroAnchor;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestRewardIntro : RewardIntro<QuestIntroSetup>
    {
        [SerializeField] private HeroAnchor heroAnchor;
        [SerializeField] private LocalizedTextComponent introTxt;

        private UISpineCharacter hero;

        protected override void Setup(QuestIntroSetup setup)
        {
            base.Setup(setup);

            var characterDefinition = setup.MainHero.CharacterDefinition;

            // The name is resolved to text here so it can be passed as an argument into the intro
            // label.
            var heroName = GlobalContext.GetService<LocalizationService>().GetText(characterDefinition.Details.CharacterName);

            // The key ends with the hero's CharacterSex value, so a separate label must exist for
            // each value.
            introTxt.SetText(new LocalizedText("label_heroExperience_questRewards_" + characterDefinition.Details.CharacterSex, heroName));

            // Each Setup creates a fresh instance, and that instance is kept in hero for the
            // animation event.
            hero = Instantiate(characterDefinition.UiSpinePrefab);

            heroAnchor.SetHero(hero);
        }

        private void Event_PlayHeroAnimation()
        {
            // hero is unset until Setup has run, so the call is skipped before then.
            if (hero != null)
            {
                hero.PlayQuestFinishedAnimation();
            }
        }
    }
}
