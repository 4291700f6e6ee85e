using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Widgets
{
    /// <summary>
    /// Overview of the spell tree's character: its level and XP bar, its health and an info
    /// button that hands the tap to whoever set the info callback.
    /// </summary>
    public class CharacterOverviewWidget : AWidget
    {
        [SerializeField]
        private CharacterLevelWidget levelWidget;

        [SerializeField]
        private CharacterHealthWidget healthWidget;

        [SerializeField]
        private Button infoButton;

        private Character character;
        private Action infoCallback;

        /// <summary>
        /// The level bar; the upgrade animation flies the earned XP to its currency target.
        /// </summary>
        public CharacterLevelWidget LevelWidget
        {
            get { return levelWidget; }
        }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            infoButton.onClick.AddListener(OnInfoClicked);
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();
            infoButton.onClick.RemoveListener(OnInfoClicked);
        }

        /// <summary>
        /// Null clears the callback, so the info button then does nothing.
        /// </summary>
        public void SetInfoCallback(Action callback)
        {
            infoCallback = callback;
        }

        public void SetCharacter(Character character)
        {
            this.character = character;
            levelWidget.SetCharacter(character);
            UpdateUI();
        }

        /// <summary>
        /// Refreshes level and health from the character; with no character set, nothing changes.
        /// </summary>
        public void UpdateUI()
        {
            if (character == null)
            {
                return;
            }
            levelWidget.UpdateUI();
            healthWidget.SetHealth(character.HealthPoints);
        }

        /// <summary>
        /// While forced, the overview is shown (instantly or animated), so an animation that
        /// targets its level bar is seen; releasing it leaves it as it is.
        /// </summary>
        public void ForceShowing(bool forceShowing, bool instant)
        {
            if (forceShowing)
            {
                this.Show(instant);
            }
        }

        private void OnInfoClicked()
        {
            if (infoCallback != null)
            {
                infoCallback();
            }
        }
    }
}
