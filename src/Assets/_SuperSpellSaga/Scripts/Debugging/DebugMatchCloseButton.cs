/*
 * Debug button that leaves a match: it disconnects from Photon, stops the match and all sounds
 * through signals, and then asks for the menu scene with the loading curtain shown.
 */
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Game.Match.Signals;
using UnityEngine;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Constants;


namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class DebugMatchCloseButton : MonoBehaviour
    {
        public void UserActionLeave()
        {
            PhotonNetwork.Disconnect();
            GlobalContext.GetSignal<StopMatchSignal>().Dispatch();
            GlobalContext.GetSignal<StopAllSoundSignal>().Dispatch();
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Menu) { ShowCurtain = true });
        }
    }
}
