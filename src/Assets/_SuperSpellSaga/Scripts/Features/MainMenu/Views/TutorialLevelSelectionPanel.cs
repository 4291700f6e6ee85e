/*
 * Builds the tutorial level list. On Start it creates one local signal, listens to it, and renders
 * one entry for each tutorial level, and every entry shares that signal. When an entry dispatches,
 * OnLoadLevel sets the chosen level on the tutorial game mode, configures the match with that mode
 * and loads the game scene.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MainMenu.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MainMenu.Views
{
    public class TutorialLevelSelectionPanel : ACollectionRendererComponent<TutorialLevelEntryVO>
    {
        [SerializeField]
        TutorialGameModeDefinition tutorialGameMode;

        [SerializeField]
        TutorialLevelEntry entryPrefab;

        Signal<TutorialLevelDefinition> loadSignal;

        private void Start()
        {
            loadSignal = new Signal<TutorialLevelDefinition>();
            loadSignal.AddListener(OnLoadLevel);
            SetCollection(CreateEntries());
        }

        private void OnLoadLevel(TutorialLevelDefinition level)
        {
            tutorialGameMode.CurrentTutorialLevel = level;
            GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(tutorialGameMode);
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Constants.Scenes.Game));
        }

        /// <summary>
        /// This is a lazy iterator: entries are built while SetCollection enumerates them, and
        /// PlayerLevelProgress is read once when enumeration begins.
        /// </summary>
        IEnumerable<TutorialLevelEntryVO> CreateEntries()
        {
            int levelProgress = tutorialGameMode.PlayerLevelProgress;

            // A level counts as unlocked when progress is at least its LevelIndex. For example,
            // progress 2 unlocks levels with LevelIndex 1 and 2 but not level 3.
            for (int i = 0; i < tutorialGameMode.TutorialLevels.Count; i++)
            {
                yield return new TutorialLevelEntryVO(tutorialGameMode.TutorialLevels[i],
                    levelProgress >= tutorialGameMode.TutorialLevels[i].LevelIndex, loadSignal);
            }
        }

        protected override ARendererComponent<TutorialLevelEntryVO> GetRendererPrefab()
        {
            return entryPrefab;
        }
    }
}
