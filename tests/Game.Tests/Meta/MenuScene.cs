using System;
using Assets._SuperSpellSaga.Scripts.Features.MainMenu;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Configs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Game.Tests.Start;
using UnityEngine;
using Xunit;

namespace Game.Tests.Meta
{
    /// <summary>
    /// Plays the engine's part of the main menu scene for a test, after the start has loaded a
    /// returning player: the scene's dialog controller, which finds its dialogs in the shipped
    /// dialog providers, the UI config that hands it to the context, and the scene's
    /// MainMenuContextComponent, which opens the main dialog.
    /// </summary>
    internal sealed class MenuScene : IDisposable
    {
        public readonly GameStart Start = new GameStart();

        public readonly PlayerProfileVO Profile;

        public readonly DialogController Dialogs;

        private readonly GameObject root;

        public MenuScene()
        {
            Profile = Start.LoadPlayer();
            root = new GameObject("MainMenu");
            root.SetActive(false);
            var controller = new GameObject("DialogController");
            controller.transform.SetParent(root.transform, false);
            Dialogs = controller.AddComponent<DialogController>();
            Set(Dialogs, "{\"commonDialogProvider\": \"UI/CommonDialogs\", \"sceneDialogProvider\": \"UI/MenuDialogs\"}");
        }

        /// <summary>Wakes the scene: the context component installs the menu's context with the UI config.</summary>
        public void Load()
        {
            var uiConfig = root.AddComponent<UiSystemConfig>();
            Set(uiConfig, "{\"dialogController\": " + Ref(Dialogs) + "}");
            var context = root.AddComponent<MainMenuContextComponent>();
            Set(context, "{\"coreContext\": \"" + GameStart.CoreContextPath + "\", \"contextName\": \"MainMenu\", \"uiSystemConfig\": " + Ref(uiConfig) + "}");
            root.SetActive(true);
            Start.Run(0.5f);
        }

        /// <summary>The foreground dialog, of the type asked for.</summary>
        public T Foreground<T>() where T : ADialog
        {
            return Assert.IsType<T>(Dialogs.GetForegroundDialog());
        }

        public static void Set(UnityEngine.Object target, string fields)
        {
            JsonUtility.FromJsonOverwrite(fields, target);
        }

        public static string Ref(UnityEngine.Object target)
        {
            return "{\"instanceID\": " + target.GetInstanceID() + "}";
        }

        public void Dispose()
        {
            Start.Dispose();
        }
    }
}
