/*
 * Dialog panel for the area boss that offers a boss fight, a normal fight or closing.
 * InitializeWidget binds the three buttons to their handlers. The boss button first checks the
 * player profile. If the player is ready, it looks up the boss game mode of the player's area and
 * dispatches match configuration, then an asynchronous load of the game scene. The normal button
 * only opens the matchmaking dialog.
 */
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using Assets.Source.Prefabed;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.AreaBoss
{
    public class AreaBossWidget : UISystem.View.impl.AWidget
    {
        /// <summary>
        /// Static, so all instances share one logger; it is used only for info-level click tracing.
        /// </summary>
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AreaBossWidget));

        [PrefabLink]
        [SerializeField]
        private UnityEngine.UI.Button bossFightButton;

        [PrefabLink]
        [SerializeField]
        private UnityEngine.UI.Button normalFightButton;

        [PrefabLink]
        [SerializeField]
        private UnityEngine.UI.Button closeButton;
        
        [SerializeField]
        private Image bossImage;

        [SerializeField]
        private LocalizedTextComponent headlineLocaText;

        [SerializeField]
        private LocalizedTextComponent infoLocaText;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();

            // Each button gets exactly one handler. Boss and normal fights take separate paths,
            // and close only hides the widget.
            this.bossFightButton.onClick.AddListener(this.RequestBossBattle);
            this.normalFightButton.onClick.AddListener(this.RequestNormalBattle);
            this.closeButton.onClick.AddListener(this.Close);
        }

        private void RequestBossBattle()
        {
            LOGGER.LogInfo("Button Clicked: Request Boss Fight!");
            
            // The readiness check and the area lookup both read this profile, so the boss mode
            // dispatched is always the one for the player's current area.
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            
            // When the player isn't ready, the click is logged and dropped: no signal is
            // dispatched and the widget stays open.
            if (!profile.IsReadyForAreaBossFight())
            {
                LOGGER.LogInfo("Button Clicked: Player not ready for a boss fight yet!");
                return;
            }
            
            // This holds the AreaBossGameMode of the definition that Datbase returns for the
            // profile's area id, and that game mode is what ConfigureMatchSignal receives.
            var areaDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetAreaDefinition(profile.AreaDefinitionId.Value)
                .AreaBossGameMode;
            
            //request boss fight
            GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(areaDefinition);
            // Dispatched only after the match configuration, with AsyncLoading set so the game
            // scene loads asynchronously.
            GlobalContext.GetSignal<LoadSceneSignal>()
                .Dispatch(new LoadSceneVO(Scenes.Game) {AsyncLoading = true});
        }
        
        private void RequestNormalBattle()
        {
            //show matchmaking window
            GlobalContext.GetSignal<OpenDialogSignal>()
                .Dispatch<DefaultMatchmakingDialog>();
        }

        public void Close()
        {
            // Only hides the widget through the base Hide; the button listeners are never removed,
            // so they still work when the widget is shown again.
            this.Hide(false);
        }
    }
}
