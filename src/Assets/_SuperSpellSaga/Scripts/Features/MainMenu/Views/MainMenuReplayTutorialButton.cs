/*
 * Removes the saved PLAYER_LEVEL value from ObscuredPrefs. It checks HasKey first, so nothing
 * happens when no value has been stored.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MainMenu.Views
{
    public class MainMenuReplayTutorialButton : MonoBehaviour
    {
        [SerializeField]
        TutorialGameModeDefinition tutorialGameMode;

        public void ResetTutorial()
        {
            if (ObscuredPrefs.HasKey("PLAYER_LEVEL"))
            {
                ObscuredPrefs.DeleteKey("PLAYER_LEVEL");
            }
        }
    }
}
