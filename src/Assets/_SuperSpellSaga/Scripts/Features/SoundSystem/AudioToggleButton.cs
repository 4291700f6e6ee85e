/*
 * Master mute button. On start it shows the on or off object depending on whether the stored
 * master volume is above zero. Each toggle dispatches SetAudioVolumeSignal for the All category
 * with 0 or 1, and AudioPlayerService handles that signal and also saves the setting.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    public class AudioToggleButton : MonoBehaviour
    {

        #region Public Variables

        [SerializeField]
        private GameObject audioOn;
        [SerializeField]
        private GameObject audioOff;
        private bool isOn = true;

        #endregion

        #region Unity Methods

        // Use this for initialization
        void Start()
        {
            // Any master volume above 0, such as 0.3, counts as on.
            isOn = GlobalContext.GetService<AudioPlayerService>().AudioPlayerOptions.AudioCategoryVolumeMap[EAudioCategory.All] > 0f;
            audioOn.SetActive(isOn);
            audioOff.SetActive(!isOn);
        }

        #endregion

        #region Public Methods

        public void ToggleSound()
        {
            if (isOn)
            {
                GlobalContext.Signals.Get<SetAudioVolumeSignal>().Dispatch(EAudioCategory.All, 0);
            }
            else
            {
                // Unmuting always sets the master volume to 1, not to the level it had before
                // muting.
                GlobalContext.Signals.Get<SetAudioVolumeSignal>().Dispatch(EAudioCategory.All, 1);
            }

            isOn = !isOn;
            audioOn.SetActive(isOn);
            audioOff.SetActive(!isOn);
        }

        #endregion
    }
}
