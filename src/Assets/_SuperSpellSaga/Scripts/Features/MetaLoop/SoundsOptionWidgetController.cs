/*
 * Links SoundsOptionWidget to the audio system. On register, it installs the change callback and
 * sets each toggle from the audio player's mute state. Each user change becomes a
 * SetAudioVolumeSignal at full or zero volume, and unregistering clears the callback.
 */
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class SoundsOptionWidgetController : AWidgetController<SoundsOptionWidget>
    {

        #region Protected methods 

        protected override void RegisterAtWidget(SoundsOptionWidget widget)
        {
            base.RegisterAtWidget(widget);
            widget.SetSettingChangedCallback(this.OnSettingChanged);
            
            // Covers every enum value, including All, which the widget ignores.
            EAudioCategory[] audioCategories = (EAudioCategory[]) Enum.GetValues(typeof (EAudioCategory));
            foreach (EAudioCategory category in audioCategories)
            {
                // A toggle is on when its category is not muted.
                bool isActivated = !GlobalContext.GetService<AudioPlayerService>().IsMuted(category);
                widget.SetCategoryState(category,  isActivated);
            }
        }


        protected override void UnregisterFromWidget(SoundsOptionWidget widget)
        {
            base.UnregisterFromWidget(widget);
            // Clearing the callback stops the widget from reaching this controller after it is
            // unregistered.
            widget.SetSettingChangedCallback(null);
        }
        #endregion


        private void OnSettingChanged(EAudioCategory category, bool isActivated)
        {
            // Volume is only ever full or silent here, never anything in between.
            GlobalContext.Signals.Get<SetAudioVolumeSignal>().Dispatch(category, isActivated ? 1f : 0f);
        }
    }
}
