/*
 * Sets up the main-menu game context: it lists the configs to install and, once started, opens the
 * main dialog after a short delay. GetConfigs yields two freshly created configs followed by the
 * Inspector-assigned UI system config. Start runs the base setup first, then launches the
 * coroutine that dispatches the dialog signal.
 */
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Config;
using Assets._SuperSpellSaga.Scripts.Features.MainMenu;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Configs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.PollService;
using Assets._SuperSpellSaga.Scripts.GameContexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.impl;
using System.Collections;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.MainMenu
{
    public class MainMenuContextComponent: SuperSpellSagaGameContext
    {
        [UnityEngine.SerializeField]
        private UiSystemConfig uiSystemConfig;

        protected override IEnumerable<IConfigEntry> GetConfigs()
        {
            yield return new BackendMainMenuConfig();
            yield return new MatchmakingConfig();
            // Unlike the two configs above, this one is a serialized instance set in the Inspector
            // rather than created here.
            yield return uiSystemConfig;
        }

        protected override void Start()
        {
            base.Start();
            StartCoroutine(DelayCall());
        }

        IEnumerator DelayCall()
        {
            // Waits one frame and then until the end of the next frame, so the dialog is requested
            // only after the scene's first frame has fully played out.
            yield return null;
            yield return new UnityEngine.WaitForEndOfFrame();

            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<MainDialog>();
        }
    }
}
