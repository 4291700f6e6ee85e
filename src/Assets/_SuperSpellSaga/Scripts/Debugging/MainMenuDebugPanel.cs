/*
 * Debug actions for the main menu. One wipes saved player data and reloads the game, one resets
 * tutorial progress and returns to the menu, and one opens CheatDialog.
 */
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class MainMenuDebugPanel : MonoBehaviour
    {
        public void DeletePlayer()
        {
            GlobalContext.GetSignal<ResetTutorialSignal>().Dispatch();

            // Deletes every ObscuredPrefs key and saves before the reload signal is sent.
            ObscuredPrefs.DeleteAll();
            ObscuredPrefs.Save();

            GlobalContext.GetSignal<ReloadGameSignal>().Dispatch();
        }

        public void ResetTutorialProgress()
        {
            GlobalContext.GetSignal<ResetTutorialSignal>().Dispatch();
            // Only the stored level is reset here, together with the tutorial signal; other prefs
            // stay as they are.
            ObscuredPrefs.SetInt("PLAYER_LEVEL", 1);
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Menu));
        }

        public void UnlockAll()
        {
            // Only opens the cheat dialog; the unlocking itself is done through that dialog's
            // methods.
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<CheatDialog>();
        }
    }
}
