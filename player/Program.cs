using System;
using System.IO;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Debugging;
using Assets._SuperSpellSaga.Scripts.Features.Common.View.Anchors;
using Assets._SuperSpellSaga.Scripts.Features.MainMenu;
using Assets._SuperSpellSaga.Scripts.Features.MainMenu.Views;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Configs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.impl;
using Assets._SuperSpellSaga.Scripts.Game.Match.UI;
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
    /// device of a returning player has it. The other scenes the game loads (Menu, Game and the
    /// SceneLoading curtain) are built here too, each with the objects its scene file holds.
    /// </summary>
    public static class Program
    {
        private const string BootScene = "LoadingScreen";

        /// <summary>The core context's asset, which every scene's context component names.</summary>
        public const string CoreContextPath = "Contexts/CoreContext";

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

        /// <summary>Registers the scenes of the build and loads the boot scene.</summary>
        public static void LoadBootScene()
        {
            RegisterScenes();
            SceneManager.LoadScene(BootScene);
        }

        /// <summary>Registers each scene the game loads with the builder of its objects. The
        /// Matchmaking scene (loaded only by commands whose signals nothing sends) and GameUI (loaded
        /// only by LoaderTester) are not built.</summary>
        public static void RegisterScenes()
        {
            Host.RegisterScene(BootScene, BuildBootScene);
            Host.RegisterScene(Scenes.Menu.SceneName, BuildMenuScene);
            Host.RegisterScene(Scenes.Game.SceneName, BuildGameScene);
            Host.RegisterScene(Scenes.SceneLoadCurtain.SceneName, BuildCurtainScene);
        }

        /// <summary>The boot scene: the context, the dialog controller with the loading dialog, and
        /// the loading screen's driver, in the order their Start methods need.</summary>
        private static void BuildBootScene()
        {
            var context = Add<SuperSpellSagaGameContext>("GameContext",
                "{\"coreContext\": \"" + CoreContextPath + "\", \"contextName\": \"LoadingScreen\"}");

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

        /// <summary>The main menu: its context with the UI config, the dialog controller holding the
        /// main dialog, the toasts, the menu tutorials in the order of their progress, the play
        /// button, and the debug panel with its three buttons, which the live build's disabler
        /// (inactive here) would remove.</summary>
        private static void BuildMenuScene()
        {
            var root = Inactive("MainMenu");
            root.AddComponent<Canvas>();
            var dialogController = Child<DialogController>(root, "DialogController",
                "{\"commonDialogProvider\": \"UI/CommonDialogs\", \"sceneDialogProvider\": \"UI/MenuDialogs\"}");
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Dialogs/MainDialog"), dialogController.transform, false);
            var uiConfig = root.AddComponent<UiSystemConfig>();
            Set(uiConfig, "{\"dialogController\": " + Ref(dialogController) + "}");
            Set(root.AddComponent<MainMenuContextComponent>(), "{\"coreContext\": \"" + CoreContextPath + "\", \"contextName\": \"MainMenu\", "
                + "\"uiSystemConfig\": " + Ref(uiConfig) + "}");
            var toasts = Child<ToastController>(root, "Toasts", "{\"prefab\": \"Prefabs/UI/Toast\"}");
            Set(toasts, "{\"widgetContainer\": " + Ref(toasts.transform) + "}");
            Child<MenuTutorialController>(root, "MenuTutorial", "{\"tutorials\": [\"Tutorial/Menu/FirstFight\", \"Tutorial/Menu/StartQuest\", "
                + "\"Tutorial/Menu/UpgradeSpell\", \"Tutorial/Menu/StartQuest2\", \"Tutorial/Menu/UpgradeSpell2\", \"Tutorial/Menu/Reminder\", "
                + "\"Tutorial/Menu/HeroLevelUp\", \"Tutorial/Menu/Deckbuild\", \"Tutorial/Menu/NoKeys\", \"Tutorial/Menu/CollectKeys\"]}");
            var play = Child<MainMenuPlayButton>(root, "Play", "{\"tutorialGameMode\": \"GameModes/Tutorial\", \"botGameMode\": \"GameModes/Bot\"}");
            Button(play.gameObject, play, "Play");
            var debugCanvas = Child<MainMenuDebugPanel>(root, "DebugCanvas", "{}");
            foreach (var action in new[] { "UnlockAll", "DeletePlayer", "ResetTutorialProgress" })
            {
                var button = new GameObject(action);
                button.transform.SetParent(debugCanvas.transform, false);
                Button(button, debugCanvas, action);
            }
            var live = Child<LiveDisabler>(root, "Live", "{\"objectToDisable\": " + Ref(debugCanvas.gameObject) + "}");
            live.gameObject.SetActive(false);
            root.SetActive(true);
        }

        /// <summary>The game scene: the arena projector with its two sides, the match context with the
        /// bot game mode for a match that nothing configured, the PvP match context, which reads the
        /// configured game mode, the dialog controller with the match's UI service, and the loader
        /// with the match loading controller.</summary>
        private static void BuildGameScene()
        {
            var arena = new GameObject("Arena");
            var projector = arena.AddComponent<ArenaProjector>();
            Set(projector, "{\"arenaAnchor\": " + Ref(arena.transform) + ", \"localHeroProjector\": " + Ref(Side(arena, "Local"))
                + ", \"opponentHeroProjector\": " + Ref(Side(arena, "Opponent")) + "}");
            var arenaConfig = arena.AddComponent<MatchArenaConfig>();
            Set(arenaConfig, "{\"arenaProjector\": " + Ref(projector) + "}");
            Add<MatchContextComponent>("MatchContext", "{\"coreContext\": \"" + CoreContextPath + "\", \"contextName\": \"Match\", "
                + "\"spellSystemConfig\": \"Configs/SpellSystemConfig\", \"fallbackGameMode\": \"GameModes/Bot\", \"arenaConfig\": " + Ref(arenaConfig) + "}")
                .gameObject.SetActive(true);
            Add<PvPMatchContextComponent>("PvPMatchContext", "{\"contextName\": \"PvPMatch\"}").gameObject.SetActive(true);
            var dialogController = Add<DialogController>("DialogController",
                "{\"commonDialogProvider\": \"UI/CommonDialogs\", \"sceneDialogProvider\": \"UI/GameDialogs\"}");
            Set(dialogController.gameObject.AddComponent<UIMatchService>(), "{\"dialogController\": " + Ref(dialogController) + "}");
            dialogController.gameObject.SetActive(true);
            var loading = Inactive("MatchLoading");
            Set(loading.AddComponent<MatchLoadingController>(), "{\"loader\": " + Ref(loading.AddComponent<Loader>())
                + ", \"arenaProjector\": " + Ref(projector) + "}");
            loading.SetActive(true);
        }

        /// <summary>A side of the arena: where a hero stands, with its anchors for effects.</summary>
        private static ArenaCharacterProjector Side(GameObject arena, string name)
        {
            var side = new GameObject(name);
            side.transform.SetParent(arena.transform, false);
            var anchor = side.AddComponent<AnchorComponent>();
            var projector = side.AddComponent<ArenaCharacterProjector>();
            Set(projector, "{\"effectContainer\": " + Ref(side.transform) + ", \"entrySpawnAnchor\": " + Ref(anchor)
                + ", \"activeSpellAnchor\": " + Ref(anchor) + ", \"heroAnchor\": " + Ref(side.AddComponent<HeroAnchor>()) + "}");
            return projector;
        }

        /// <summary>The loading curtain: its panel's animation with the intro, loop and outro clips.</summary>
        private static void BuildCurtainScene()
        {
            var curtain = Inactive("SceneLoadingCurtain");
            var panel = curtain.AddComponent<Animation>();
            Set(panel, "{\"m_PlayAutomatically\": false, \"m_Animations\": [\"UI/Animations/CurtainIntro\", \"UI/Animations/CurtainLoop\", "
                + "\"UI/Animations/CurtainOutro\"]}");
            Set(curtain.AddComponent<SceneLoadingCurtain>(), "{\"introAnimation\": \"CurtainIntro\", \"outroAnimation\": \"CurtainOutro\", "
                + "\"loopAnimation\": \"CurtainLoop\", \"panel\": " + Ref(panel) + "}");
            curtain.SetActive(true);
        }

        /// <summary>A child of the parent with the component, its fields set.</summary>
        private static T Child<T>(GameObject parent, string name, string fields) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            var component = child.AddComponent<T>();
            Set(component, fields);
            return component;
        }

        /// <summary>A button on the object whose tap calls the target's method, as the scene wires it.</summary>
        private static Button Button(GameObject gameObject, UnityEngine.Object target, string method)
        {
            var button = gameObject.AddComponent<Button>();
            Set(button, "{\"m_OnClick\": {\"m_PersistentCalls\": [{\"target\": " + Ref(target) + ", \"method\": \"" + method + "\"}]}}");
            return button;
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
