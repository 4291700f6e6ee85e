using System;
using System.IO;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.GameContexts;
using Assets._SuperSpellSaga.Scripts.LoadingScreen;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UnityUtilities.UI.impl;

namespace Player
{
    /// <summary>
    /// The engine's part of the start: it reads the game's shipped data, builds the boot scene's
    /// objects with their serialized fields, loads the scene and runs the frames. What the game
    /// logs goes to the console.
    ///
    ///   dotnet run --project player [-- --frames N] [--player ID]
    ///
    /// Without --player the device is new: the identity pool gives it an id and the login makes a
    /// new player, whose start asks for the tutorial match. --player stores a player id as the
    /// device of a returning player has it. The menu and game scenes are in the build but empty
    /// here, so the start ends in the scene it asks for.
    /// </summary>
    public static class Program
    {
        private const string BootScene = "LoadingScreen";

        public static int Main(string[] args)
        {
            var frames = 300;
            string playerId = null;
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--frames")
                {
                    frames = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--player")
                {
                    playerId = args[i + 1];
                }
            }

            Host.ResourcesRoot = Path.Combine(FindCheckout(), "src", "Assets", "_SuperSpellSaga", "Resources");
            if (playerId != null)
            {
                var bytes = new PlayerId.Serializer().Serialize(new PlayerId(playerId));
                PlayerPrefs.SetString("GALBEZO_PLAYER_ID", Convert.ToBase64String(bytes));
            }

            LoadBootScene();
            for (var frame = 0; frame < frames; frame++)
            {
                Host.Step(1f / 30f);
            }
            Debug.Log("[Player] Ran " + frames + " frames, " + Time.time.ToString("0.0") + " seconds of game time; active scene: " + SceneManager.GetActiveScene().name);
            return 0;
        }

        /// <summary>Registers the scenes of the build and loads the boot scene; the menu and game
        /// scenes are empty here.</summary>
        public static void LoadBootScene()
        {
            Host.RegisterScene(BootScene, BuildBootScene);
            Host.RegisterScene(Scenes.Menu.SceneName, () => { });
            Host.RegisterScene(Scenes.Game.SceneName, () => { });
            SceneManager.LoadScene(BootScene);
        }

        /// <summary>The boot scene: the context, the dialog controller with the loading dialog, and
        /// the loading screen's driver, in the order their Start methods need.</summary>
        private static void BuildBootScene()
        {
            var context = Add<SuperSpellSagaGameContext>("GameContext",
                "{\"coreContext\": \"Contexts/CoreContext\", \"contextName\": \"LoadingScreen\"}");

            var dialogControllerObject = Inactive("DialogController");
            var dialogController = dialogControllerObject.AddComponent<DialogController>();
            Set(dialogController, "{\"commonDialogProvider\": \"UI/CommonDialogs\"}");

            var dialogObject = Inactive("SceneLoadingDialog");
            dialogObject.transform.SetParent(dialogControllerObject.transform, false);
            var loadingDialog = dialogObject.AddComponent<SceneLoadingDialog>();
            var animator = dialogObject.AddComponent<Animator>();
            Set(dialogObject.AddComponent<AnimatorDialogRenderer>(), "{\"animator\": " + Ref(animator) + "}");
            var bar = new GameObject("LoadingBar");
            bar.transform.SetParent(dialogObject.transform, false);
            var barImage = bar.AddComponent<Image>();
            var progressBar = bar.AddComponent<ImageProgressBar>();
            Set(progressBar, "{\"progressBar\": " + Ref(barImage) + "}");
            var label = new GameObject("LoadingProgress");
            label.transform.SetParent(dialogObject.transform, false);
            var labelText = label.AddComponent<TextMeshProUGUI>();
            Set(loadingDialog, "{\"isFullscreen\": true, \"loadingBarContainer\": " + Ref(bar) + ", \"loadingProgressTxt\": " + Ref(labelText)
                + ", \"loadingProgressBar\": " + Ref(progressBar) + "}");
            dialogControllerObject.SetActive(true);

            var start = Inactive("LoadingScreenStart");
            var loadingScreenStart = start.AddComponent<LoadingScreenStart>();
            Set(loadingScreenStart, "{\"dialogController\": " + Ref(dialogController) + ", \"loadingDialog\": " + Ref(loadingDialog)
                + ", \"waitDuration\": 1.0, \"tutorialGameMode\": \"GameModes/Tutorial\"}");
            start.SetActive(true);
            context.gameObject.SetActive(true);
        }

        /// <summary>An inactive object with the component, its fields set; it wakes when activated.</summary>
        private static T Add<T>(string name, string fields) where T : Component
        {
            var gameObject = Inactive(name);
            var component = gameObject.AddComponent<T>();
            Set(component, fields);
            return component;
        }

        private static GameObject Inactive(string name)
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            return gameObject;
        }

        /// <summary>Sets serialized fields as the scene file does, through the engine's serializer.</summary>
        private static void Set(UnityEngine.Object target, string fields)
        {
            JsonUtility.FromJsonOverwrite(fields, target);
        }

        private static string Ref(UnityEngine.Object target)
        {
            return "{\"instanceID\": " + target.GetInstanceID() + "}";
        }

        private static string FindCheckout()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (folder != null && !File.Exists(Path.Combine(folder.FullName, "Game.csproj")))
            {
                folder = folder.Parent;
            }
            return folder?.FullName ?? Directory.GetCurrentDirectory();
        }
    }
}
