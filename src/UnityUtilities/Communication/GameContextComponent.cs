/*
 * On Awake, builds a named GameContext from the entries that subclasses supply and installs it in
 * the global context. Unless marked cross-scene, it also arranges for the context to be
 * uninstalled when this component's scene unloads. Subclasses can hook in before the context is
 * built and after it is installed. The private helper is kept alive by its scene-unload
 * subscription rather than by this component, and it unsubscribes itself after the matching scene
 * unloads.
 */
using System.Collections.Generic;
using UnityEngine;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


namespace UnityUtilities.Communication
{
    public abstract class GameContextComponent : MonoBehaviour
    {
		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(GameContextComponent));

        [SerializeField] private bool crossScene = default;
        [SerializeField] private string contextName = default;

        private void Awake()
        {
			// Runs before GetConfigs is called, so subclasses can prepare state that their config
			// entries read.
			OnBeforeInstallContext();

            var gameContext = new GameContext(contextName);
            gameContext.Configure(GetConfigs());

            // Only the log line depends on InstallContext returning true; the unload hook and
            // OnContextInstalled run either way.
            if (GlobalContext.InstallContext(gameContext))
            {
                LOGGER.LogInfo("[Context] Context '{0}' installed!", contextName);
            }

            if (!crossScene)
            {
                ContextUninstaller.UninstallOnSceneUnload(contextName, gameObject.scene);
            }

			OnContextInstalled();
        }

		/// <summary>
		/// This manual removal does not cancel a pending scene-unload helper, which still calls
		/// UninstallContext with the same name when the scene unloads.
		/// </summary>
		public void UninstallContext()
		{
			if (GlobalContext.UninstallContext(contextName))
			{
				Debug.Log($"[Context] Context '{contextName}' uninstalled!");
			}
		}

		protected virtual void OnBeforeInstallContext()
		{
		}

		protected virtual void OnContextInstalled()
		{
		}

        protected virtual IEnumerable<IConfigEntry> GetConfigs()
        {
            yield break;
        }

		private class ContextUninstaller
		{
			readonly string contextName;
			readonly Scene contextScene;

			private ContextUninstaller(string contextName, Scene scene)
			{
				contextScene = scene;
				this.contextName = contextName;
				// The static event references this object, which keeps it alive after the creating
				// call returns.
				SceneManager.sceneUnloaded += OnSceneUnloaded;
			}

			public static void UninstallOnSceneUnload(string contextName, Scene scene)
			{
				var cleanup = new ContextUninstaller(contextName, scene);
			}

			private void Uninstall()
			{
                LOGGER.LogInfo("[Context] Context '{0}' uninstalled!", contextName);
                GlobalContext.UninstallContext(contextName);
            }

            private void OnSceneUnloaded(Scene scene)
			{
				// Unloads of any other scene are ignored; on a match, the handler unsubscribes
				// before uninstalling, so it runs only once.
				if (scene == contextScene)
				{
					SceneManager.sceneUnloaded -= OnSceneUnloaded;

					Uninstall();
				}
			}
		}
	}
}
