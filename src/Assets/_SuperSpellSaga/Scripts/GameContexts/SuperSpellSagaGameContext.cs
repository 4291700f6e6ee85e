/*
 * Base game context shared by scene contexts. Before installation it installs the core context if
 * it is absent. At runtime it forwards Unity's per-frame update and the application focus, pause
 * and quit callbacks as global signals. Subclasses that override Start need to call base.Start,
 * because Update uses the signal cached there.
 */
using UnityEngine;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using UnityEngine.Profiling;

namespace Assets._SuperSpellSaga.Scripts.GameContexts
{
    public class SuperSpellSagaGameContext : GameContextComponent
    {
        [SerializeField]
        private GameContextDefinition coreContext;

        /// <summary>
        /// Cached in Start so Update avoids a lookup every frame.
        /// </summary>
        private UnityUpdateSignal unityUpdateSignal;

        private CustomSampler updateSampler;

        protected override void OnBeforeInstallContext()
        {
            EnsureCoreContext();
        }

        private void EnsureCoreContext()
        {
            // Checks by name, so several scene contexts share one core context install instead of
            // each installing their own.
            if (!GlobalContext.IsContextInstalled(coreContext.ContextName))
            {
                GlobalContext.InstallContext(coreContext.CreateContext());
                Debug.Log("[Context] Core context installed!");
            }
        }

        protected virtual void Start()
        {
            // Caps the frame rate at 30 each time a context starts.
            Application.targetFrameRate = 30;
            updateSampler = CustomSampler.Create("Update signal");
            unityUpdateSignal = GlobalContext.GetSignal<UnityUpdateSignal>();
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            // Sends the frame's elapsed time in seconds to every update listener.
            unityUpdateSignal.Dispatch(deltaTime);
        }

        private void OnApplicationFocus(bool focus)
        {
            GlobalContext.GetSignal<ApplicationFocusChangedSignal>().Dispatch(focus);
        }

        private void OnApplicationPause(bool isPaused)
        {
            GlobalContext.GetSignal<ApplicationPauseChangedSignal>().Dispatch(isPaused);
        }

        private void OnApplicationQuit()
        {
            GlobalContext.GetSignal<ApplicationQuitSignal>().Dispatch();
        }
    }
}
