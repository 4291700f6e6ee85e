/*
 * At Start, activates the target only if the tutorial game mode reports the tutorial finished, and
 * deactivates it otherwise. Later changes are not tracked.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Helpers
{
    public class DummyTutorialFeatureDisable : MonoBehaviour
    {
        [SerializeField]
        private GameObject target;

        [SerializeField] 
        private TutorialGameModeDefinition tutorialGameMode;
        private void Start()
        {
            target.SetActive( tutorialGameMode.HasFinishedTutorial );
        }
    }
}
