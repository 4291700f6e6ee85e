using System;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MainMenu.Views;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using CodeStage.AntiCheat.ObscuredTypes;
using Game.Tests.Start;
using GameUtilities.Communication.Registries.impl;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// The game scene as the engine loads it, for a game mode of the shipped data: a returning
    /// player's core context (as the menu leaves it), then the scene, whose objects the start's
    /// builder creates. The game's code loads the rest and starts the match.
    /// </summary>
    internal sealed class MatchScene : IDisposable
    {
        public const string BotGameMode = "GameModes/Bot";

        private readonly GameStart start = new GameStart();
        private readonly System.IO.StringWriter log = new System.IO.StringWriter();
        private readonly System.IO.StringWriter output = new System.IO.StringWriter();
        private readonly System.IO.TextWriter console = Console.Error;
        private readonly System.IO.TextWriter consoleOut = Console.Out;

        /// <summary>The scene's dialog controller, which finds its dialogs in the shipped dialog providers.</summary>
        public DialogController Dialogs => UnityEngine.Object.FindObjectOfType<DialogController>();

        /// <summary>The game time of the player's last touch on the grid.</summary>
        private static float lastTouch;

        public MatchScene()
        {
            Console.SetError(log);
            Console.SetOut(output);
            lastTouch = float.MinValue;
        }

        /// <summary>
        /// Configures the match with the game mode (a path of the shipped data) and loads the game
        /// scene, as the menu's play button does; runs its frames until the match runs (or until the
        /// condition given holds).
        /// </summary>
        public MatchScene Load(string gameModePath = BotGameMode, Func<bool> until = null)
        {
            Assert.NotNull(start.LoadPlayer());
            GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(Resources.Load<AGameModeDefinition>(gameModePath));
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Game));
            Assert.True(FramesUntil(until ?? (() => GlobalContext.GetModel<IMatchStateModel>()?.IsMatchRunning == true)));
            return this;
        }

        /// <summary>
        /// Starts as a returning player past the tutorial (the device keeps the next tutorial level
        /// past the last one; the server, the menu tutorials played), loads the menu scene and taps
        /// its Play button, which configures the bot game mode and loads the game scene; runs its
        /// frames until the match runs.
        /// </summary>
        public MatchScene Play()
        {
            ObscuredPrefs.SetInt("tutorial_level_index", int.MaxValue);
            start.FinishMenuTutorials(start.LoadPlayer());
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Menu));
            start.Run(1f);
            Meta.Taps.Tap(UnityEngine.Object.FindObjectOfType<MainMenuPlayButton>(), "Play");
            Assert.True(FramesUntil(() => GlobalContext.GetModel<IMatchStateModel>()?.IsMatchRunning == true));
            return this;
        }

        /// <summary>What the game logged as information.</summary>
        public string Output => output.ToString();

        public SuperSpellPlayer Me => GlobalContext.GetModel<IPlayerModel>().GetPlayers().First(p => p.IsLocalPlayer);

        public SuperSpellPlayer Opponent => GlobalContext.GetModel<IPlayerModel>().GetPlayers().First(p => !p.IsLocalPlayer);

        /// <summary>
        /// Finds a chain on the player's grid that the chain rules take: an entry of a spell (any
        /// spell if none is given), then matching neighbours as far as they go, leaving out the
        /// entries given; null if there is none.
        /// </summary>
        public static IGridEntry[] FindChain(SuperSpellPlayer player, Func<SpellDefinition, bool> spell = null, params IGridEntry[] taken)
        {
            var entries = GlobalContext.GetModel<IGridModel>().GetGrid(player).GetEntries().Except(taken).ToList();
            var rules = GlobalContext.GetModel<IMatchPlayerInputModel>().SpellChainRuleSet;
            foreach (var first in entries.Where(e => e.Attachment is SpellEntryAttachment attachment
                && (spell == null || spell(attachment.Spell.SpellDefinition))))
            {
                var chain = new SpellChain(player);
                chain.Entries.Add(first);
                IGridEntry next;
                while ((next = entries.FirstOrDefault(e => !chain.Entries.Contains(e) && Extends(chain, e, rules))) != null)
                {
                    chain.Entries.Add(next);
                }
                if (chain.Entries.Count > 1)
                {
                    return chain.Entries.ToArray();
                }
            }
            return null;
        }

        private static bool Extends(SpellChain chain, IGridEntry entry, ISpellChainRuleSet rules)
        {
            chain.Entries.Add(entry);
            var valid = rules.IsSpellChainValid(chain, true);
            chain.Entries.Remove(entry);
            return valid;
        }

        /// <summary>
        /// The player's finger on the grid: down on the chain's first entry, swiped over the others,
        /// then lifted. A finger comes down again only after the grid's double press span (0.2
        /// seconds), or the grid would take it as a double press, which opens the entry's details.
        /// </summary>
        public static void Chain(params IGridEntry[] chain)
        {
            while (Time.time - lastTouch <= 0.2f)
            {
                Host.Step(0.1f);
            }
            lastTouch = Time.time;
            var grid = GlobalContext.GetModel<IGridModel>().GridProjector.PlayerGrid;
            EasyTouch.RaiseTouchStart(new Gesture { position = grid.GetWorldPosition(chain[0].Coordinates) });
            foreach (var entry in chain.Skip(1))
            {
                EasyTouch.RaiseSwipe(new Gesture { position = grid.GetWorldPosition(entry.Coordinates) });
            }
            EasyTouch.RaiseTouchUp(new Gesture());
        }

        /// <summary>
        /// Plays as the player: each frame, chains the scrolls of a spell (any spell if none is
        /// given) when the grid holds them and the moment is ready (any moment if no readiness is
        /// given), keeping them till then, or any chain when a full grid holds none, until the
        /// condition holds; says whether it held.
        /// </summary>
        public bool ChainUntil(Func<bool> condition, Func<SpellDefinition, bool> spell = null, Func<bool> ready = null, int max = 3000)
        {
            return FramesUntil(() =>
            {
                var chain = FindChain(Me, spell);
                chain = chain != null ? (ready == null || ready() ? chain : null)
                    : GlobalContext.GetModel<IGridModel>().GetGrid(Me).IsFull ? FindChain(Me) : null;
                if (chain != null)
                {
                    Chain(chain);
                }
                return condition();
            }, max);
        }

        /// <summary>
        /// Chains the thorns until a token grows on the bot's grid; says whether it grew. A token grows
        /// only on a grid that is not full when the cast ends, a wave (3 entries) after the chain: the
        /// thorns are kept till the bot's grid has room for more than a wave, or the bot chains more
        /// than three entries, which leaves that room; a full grid of the player's is cleared with
        /// another chain only when it holds no thorns.
        /// </summary>
        public bool GrowThornsOnTheBot()
        {
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(Opponent);
            var bot = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(Opponent);
            return ChainUntil(() => grid.GetEntries().Any(e => e.Attachment is TokenEntryAttachment),
                spell => spell.name == "Thorns", () => grid.Size - grid.GetEntryCount() > 3 || bot.CurrentSpellChain.ChainLength > 3);
        }

        /// <summary>Runs frames until the condition holds, at most the given number; says whether it held.</summary>
        public bool FramesUntil(Func<bool> condition, int max = 100)
        {
            for (var i = 0; i < max && !condition(); i++)
            {
                Host.Step(0.1f);
            }
            return condition();
        }

        /// <summary>Runs frames of the engine stand-in.</summary>
        public void Frames(int count)
        {
            FramesUntil(() => false, count);
        }

        /// <summary>Asserts that the engine logged no exception (the engine logs them and goes on).</summary>
        public void AssertNoException()
        {
            Assert.DoesNotContain("Exception: ", log.ToString());
        }

        public void Dispose()
        {
            Console.SetError(console);
            Console.SetOut(consoleOut);
            start.Dispose();
        }
    }
}
