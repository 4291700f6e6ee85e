/*
 * Starts a match from the main menu. When the tutorial is finished it configures a bot match.
 * Otherwise it configures the tutorial level that matches the player's progress. In both cases it
 * then asks for the game scene to load asynchronously.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MainMenu.Views
{
    public class MainMenuPlayButton : MonoBehaviour
    {
        [SerializeField]
        TutorialGameModeDefinition tutorialGameMode;

        [SerializeField]
        BotGameModeDefinition botGameMode;

        public void Play()
        {
            if (tutorialGameMode.HasFinishedTutorial)
            {
                GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(botGameMode);
            }
            else
            {
                // PlayerLevelProgress is used as a 1-based position, so progress 1 selects
                // TutorialLevels[0]. A progress of 0, or one beyond the level count, gives an
                // out-of-range index and throws.
                tutorialGameMode.CurrentTutorialLevel = tutorialGameMode.TutorialLevels[tutorialGameMode.PlayerLevelProgress - 1];
                GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(tutorialGameMode);
            }
          
            // This is dispatched after ConfigureMatchSignal on both branches, so the mode is
            // configured before the scene load is requested.
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Constants.Scenes.Game)
            {
                AsyncLoading = true
            });
        }
    }
}
