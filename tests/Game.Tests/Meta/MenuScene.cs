using System;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Game.Tests.Start;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Meta
{
    /// <summary>
    /// The main menu scene for a test, after the start has loaded a returning player: the game
    /// loads the scene, whose objects the start's builder creates; its context component opens
    /// the main dialog.
    /// </summary>
    internal sealed class MenuScene : IDisposable
    {
        public readonly GameStart Start = new GameStart();

        public readonly PlayerProfileVO Profile;

        /// <summary>
        /// A new player, whose first menu tutorial starts in the menu, or (without tutorials) a
        /// returning player who has played them all, as the cheat dialog's tutorial cheat keeps it.
        /// </summary>
        public MenuScene(bool tutorials = false)
        {
            Profile = Start.LoadPlayer();
            if (!tutorials)
            {
                Start.FinishMenuTutorials(Profile);
            }
        }

        /// <summary>The scene's dialog controller, which finds its dialogs in the shipped dialog providers.</summary>
        public DialogController Dialogs => UnityEngine.Object.FindObjectOfType<DialogController>();

        /// <summary>
        /// Loads the menu scene as the game does, and runs its frames until the main dialog is open
        /// (or for the seconds given).
        /// </summary>
        public void Load(float seconds = 0.5f)
        {
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Menu));
            Start.Run(seconds);
        }

        /// <summary>The foreground dialog, of the type asked for.</summary>
        public T Foreground<T>() where T : ADialog
        {
            return Assert.IsType<T>(Dialogs.GetForegroundDialog());
        }

        public void Dispose()
        {
            Start.Dispose();
        }
    }
}
