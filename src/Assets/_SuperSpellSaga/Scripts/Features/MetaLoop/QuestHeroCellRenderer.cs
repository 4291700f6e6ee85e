/*
 * Renders one hero cell in the quest hero list: name, level, support bonus, UI model, mana icons
 * and, while the hero is on a running quest, a countdown. SetHero fills the cell and, through
 * SetIsOnQuest, starts a repeating timer that calls UpdateQuestTimer until the quest is finished
 * or gone, after which the timer stops itself. Selection, main-slot and on-quest looks are driven
 * by animator booleans, and clicks are forwarded to ClickCallback.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestHeroCellRenderer : AWidget
    {
        [SerializeField]
        private LocalizedTextComponent heroNameTxt;
        [SerializeField]
        private LocalizedTextComponent heroLevelTxt;
        [SerializeField]
        private LocalizedTextComponent supportBonusTxt;
        [SerializeField]
        private LocalizedTextComponent questTimerTxt;
        [SerializeField]
        private HeroAnchor heroAnchor;
        [SerializeField]
        private AdvancedAnimator animator;

        [SerializeField]
        private Image[] manaIcons;
        [SerializeField]
        private Button button;

        /// <summary>
        /// Null when no countdown runs. SetIsOnQuest and ClearQuestTimer keep at most one timer
        /// registered.
        /// </summary>
        TimerHandle questTimerHandle;

        /// <summary>
        /// Factor applied to each mana icon's native size.
        /// </summary>
        private const float manaIconScale = 0.57f;

        public Character Hero { get; private set; }
        public Action ClickCallback { get; set; }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            button.onClick.AddListener(OnClicked);
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();
            // Removes the countdown so the timer service stops calling this destroyed widget.
            ClearQuestTimer();
        }

        public void SetHero(Character hero)
        {
            // A null hero only clears Hero and stops the timer. Texts, model and icons keep what
            // was shown before.
            if (hero == null)
            {
                ClearCell();
                return;
            }
            Hero = hero;

            heroNameTxt.SetText(new LocalizedText(hero.CharacterDefinition.Details.CharacterName));
            heroLevelTxt.SetText(new LocalizedText("label_heroLevel_questSlot", (object)hero.Level));
            // The bonus fraction is scaled to a percentage, so 0.15 shows as 15.
            supportBonusTxt.SetText(new LocalizedPercentageBonus(SuperSpellTypes.GetSupportSlotBonus((int)hero.Level) * 100));
            // A new instance of the hero's UI prefab is created on every call.
            heroAnchor.SetHero(Instantiate(hero.CharacterDefinition.UiPrefab));

            // The list comes from a pool and is returned below, so it must not be kept beyond this
            // method.
            var usedMana = ListPool<ManaDefinition>.Get();
            hero.CharacterDefinition.SpellTree.GetUsedManaTypes(usedMana);
            // Fills icons up to the smaller of the mana type count and the icon count. With 2 mana
            // types and 3 icons, the third icon keeps its old sprite.
            for (int i = 0; i < usedMana.Count && i < manaIcons.Length; i++)
            {
                var manaIcon = manaIcons[i];
                manaIcon.sprite = usedMana[i].UiIcon;
                // Resetting to native size before scaling stops repeated calls from shrinking the
                // icon again; a sprite 100 units wide ends 57 wide.
                manaIcon.SetNativeSize();
                manaIcon.rectTransform.sizeDelta *= manaIconScale;
            }

            ListPool<ManaDefinition>.Pool(usedMana);

            SetIsOnQuest(Hero.RunningQuest != null && Hero.RunningQuest.GetState() == Meta.Map.MapReward.ERewardStates.Running);
        }

        public void ClearCell()
        {
            Hero = null;
            ClearQuestTimer();
        }

        private void UpdateQuestTimer()
        {
            // Each tick shows the time left until the quest is finished. Once it finishes or the
            // hero has no quest, the timer stops and the on-quest flag is cleared.
            if (Hero != null && Hero.RunningQuest != null &&
                Hero.RunningQuest.GetState() != Meta.Map.MapReward.ERewardStates.Finished)
            {
                var timeSpan = TimeSpan.FromSeconds(Hero.RunningQuest.TimeLeft);
                questTimerTxt.SetText(new LocalizedTimer(timeSpan));
            }
            else
            {
                ClearQuestTimer();
                SetIsOnQuest(false);
            }
        }

        private void ClearQuestTimer()
        {
            if (questTimerHandle != null)
            {
                GlobalContext.GetService<TimerService>().RemoveTimer(questTimerHandle);
                questTimerHandle = null;
            }
        }

        public void SetIsMainSlot(bool isMainSlot)
        {
            animator.SetBool("IsMainSlot", isMainSlot);
        }

        public void SetSelected(bool isSelected)
        {
            animator.SetBool("Selected", isSelected);
        }

        public void SetSelectable(bool isSelectable)
        {
            // This blocks clicks as well as changing the look.
            button.interactable = isSelectable;
            animator.SetBool("Selectable", isSelectable);
        }

        public void SetIsOnQuest(bool isOnQuest)
        {
            if (isOnQuest)
            {
                // An existing timer is reused, so repeated calls do not stack timers.
                if (questTimerHandle == null)
                {
                    questTimerHandle = GlobalContext.GetService<TimerService>().AddTimer(UpdateQuestTimer, delay: 1, repeat: true);
                }
            }
            else
            {
                ClearQuestTimer();
            }
            animator.SetBool("IsOnQuest", isOnQuest);
        }

        private void OnClicked()
        {
            ClickCallback.TryInvoke();
        }
    }
}
