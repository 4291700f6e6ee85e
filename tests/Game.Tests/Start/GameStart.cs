extern alias BootScene;

using System;
using System.IO;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.GameContexts;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Tests.Start
{
    /// <summary>
    /// Plays the engine's part of the start for a test: the engine reads the shipped data, the
    /// start's builders make the scenes the game loads, and the boot scene's context component
    /// installs the core context from its asset. Disposing clears the contexts, the signals'
    /// listeners and the engine.
    /// </summary>
    internal sealed class GameStart : IDisposable
    {
        public GameStart()
        {
            Host.Reset();
            Host.ResourcesRoot = DataFolder;
            BootScene::Player.Program.RegisterScenes();
        }

        /// <summary>src/Assets/_SuperSpellSaga/Resources of the checkout the tests were built from.</summary>
        public static string DataFolder
        {
            get
            {
                var folder = new DirectoryInfo(AppContext.BaseDirectory);
                while (folder != null && !File.Exists(Path.Combine(folder.FullName, "Game.csproj")))
                {
                    folder = folder.Parent;
                }
                return Path.Combine(folder.FullName, "src", "Assets", "_SuperSpellSaga", "Resources");
            }
        }

        /// <summary>
        /// The player id as a returning player's device has it stored.
        /// </summary>
        public void ReturningPlayer(string playerId)
        {
            var bytes = new PlayerId.Serializer().Serialize(new PlayerId(playerId));
            PlayerPrefs.SetString("GALBEZO_PLAYER_ID", Convert.ToBase64String(bytes));
        }

        /// <summary>
        /// A scene object with the game's context component, its serialized fields set as the boot
        /// scene sets them; activating it runs Awake, which installs the core context.
        /// </summary>
        public SuperSpellSagaGameContext Boot()
        {
            var gameObject = new GameObject("GameContext");
            gameObject.SetActive(false);
            var context = gameObject.AddComponent<SuperSpellSagaGameContext>();
            JsonUtility.FromJsonOverwrite("{\"coreContext\": \"" + BootScene::Player.Program.CoreContextPath + "\", \"contextName\": \"LoadingScreen\"}", context);
            gameObject.SetActive(true);
            return context;
        }

        /// <summary>
        /// Starts the game as a returning player and asks for the player's data, as the loading
        /// screen does; the profile that comes back, after a second of frames.
        /// </summary>
        public PlayerProfileVO LoadPlayer()
        {
            ReturningPlayer("player-1");
            Boot();
            PlayerProfileVO profile = null;
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListenerOnce(p => profile = p);
            GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
            Run(1f);
            return profile;
        }

        /// <summary>
        /// The player has played the menu tutorials, as the cheat dialog's tutorial cheat keeps it on
        /// the server; after a second of frames.
        /// </summary>
        public void FinishMenuTutorials(PlayerProfileVO profile)
        {
            profile.TutorialProgress.Value = int.MaxValue;
            SetTutorialProgressBackendRequest.SendRequest(int.MaxValue, false);
            Run(1f);
        }

        /// <summary>Runs the frames of the given number of seconds at 30 frames a second.</summary>
        public void Run(float seconds)
        {
            for (var frame = 0; frame < (int)Math.Round(seconds * 30); frame++)
            {
                Host.Step(1f / 30f);
            }
        }

        public void Dispose()
        {
            // The engine quits: the scenes' objects are destroyed, so their OnDestroy lets go of
            // what outlives a scene (the touch input's gesture events).
            Host.Reset();
            ReleaseRealtimeTimer();
            foreach (var name in GlobalContext.InstalledContexts.ToList())
            {
                GlobalContext.UninstallContext(name);
            }
            foreach (var type in GlobalContext.Signals.GetBindings().ToList())
            {
                var signal = GlobalContext.Signals.Get(type);
                signal.GetType().GetMethod("ClearListeners")?.Invoke(signal, null);
            }
            // the multiplayer client keeps its connection across scenes, as the service's client does
            PhotonNetwork.Disconnect();
            Host.ResourcesRoot = null;
        }

        /// <summary>The core context unbinds TimerService before RealtimeTimerService, whose Dispose
        /// removes its timer from TimerService: it is let go first, as the code expects.</summary>
        public static void ReleaseRealtimeTimer()
        {
            GlobalContext.GetService<RealtimeTimerService>()?.Dispose();
        }
    }
}
