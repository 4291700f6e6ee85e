/*
 * Options widget with one toggle for background sounds and one for effect sounds. Toggle changes
 * flow outward through a single callback tagged with the audio category, and the owning controller
 * pushes the current state inward through SetCategoryState. Toggle listeners are added in
 * InitializeWidget and removed in DestroyWidget, and the controller sets and later clears the
 * callback, so the widget holds no audio state of its own.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using Assets.Source.Prefabed;
using System;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class SoundsOptionWidget : AWidget
    {
        #region Fields

        [PrefabLink]
        [SerializeField]
        private ToggleWidget backgroundSoundsToggle;
        
        [PrefabLink]
        [SerializeField]
        private ToggleWidget effectSoundsToggle;


        /// <summary>
        /// Set by the controller on register and set to null on unregister; each toggle handler
        /// reports through it.
        /// </summary>
        private Action<EAudioCategory, bool> settingChangedCallback;
        #endregion

        #region Protected Methods

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            backgroundSoundsToggle.OnChanged.AddListener(this.OnBackgroundSoundsChanged);
            effectSoundsToggle.OnChanged.AddListener(this.OnEffectSoundsChanged);
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();
            // Removal works because the same method group on this instance produces equal
            // delegates, matching the ones added in InitializeWidget.
            backgroundSoundsToggle.OnChanged.RemoveListener(this.OnBackgroundSoundsChanged);
            effectSoundsToggle.OnChanged.RemoveListener(this.OnEffectSoundsChanged);
        }
        #endregion

        #region Methods

        public void SetSettingChangedCallback(Action<EAudioCategory, bool> callback)
        {
            this.settingChangedCallback = callback;
        }

        public void SetCategoryState(EAudioCategory category, bool isActivated)
        {
            switch (category)
            {
                // There is no toggle for All, so its state is ignored here even though the
                // controller sends it.
                case EAudioCategory.All:
                    break;

                case EAudioCategory.Background:
                    backgroundSoundsToggle.SetState(isActivated);
                    break;

                case EAudioCategory.Effect:
                    effectSoundsToggle.SetState(isActivated);
                    break;
            }
        }
        #endregion

        private void OnAllSoundsChanged(bool isActivated)
        {
            settingChangedCallback.TryInvoke(EAudioCategory.All, isActivated);
        }


        /// <summary>
        /// Tags the background toggle's new state with its category before handing it on.
        /// </summary>
        private void OnBackgroundSoundsChanged(bool isActivated)
        {
            settingChangedCallback.TryInvoke(EAudioCategory.Background, isActivated);
        }


        /// <summary>
        /// Tags the effect toggle's new state with its category before handing it on.
        /// </summary>
        private void OnEffectSoundsChanged(bool isActivated)
        {
            settingChangedCallback.TryInvoke(EAudioCategory.Effect, isActivated);
        }
    }
}
