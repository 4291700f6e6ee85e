using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// A bot match as the game scene runs it: MatchContextComponent installs the match configs and
    /// sends SetupMatchSignal, StartMatchSignal starts it (as MatchLoadingController does once the
    /// match is loaded), and the engine's frames drive its ticks and turns: a chain cast, the bot
    /// casting on its own, and a kill ending the match.
    /// </summary>
    [Collection("GlobalContext")]
    public class MatchFlowTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void MatchIsSetUpAndStartedAgainstABot()
        {
            scene.Load();
            scene.Frames(2);

            var players = GlobalContext.GetModel<IPlayerModel>().GetPlayers();
            Assert.Equal(2, players.Count);
            Assert.Contains(players, p => p.IsLocalPlayer);
            Assert.Contains(players, p => !p.IsLocalPlayer && p.PlayerProfile.PlayerType == EPlayerTypes.Bot);

            GlobalContext.GetSignal<StartMatchSignal>().Dispatch();
            scene.Frames(20);

            var state = GlobalContext.GetModel<IMatchStateModel>();
            Assert.True(state.IsMatchRunning);
            Assert.True(state.CurrentTurn >= 3);
        }

        [Fact]
        public void SpellChainBecomesACastSpellThatDamagesTheOpponent()
        {
            scene.Start();

            MatchScene.Cast(scene.Me, MatchScene.FindChain(scene.Me, scene.Bolt));
            scene.Frames(40);

            Assert.True(scene.Opponent.Hitpoints < scene.Opponent.MaxHitpoints);
            scene.AssertNoException();
        }

        [Fact]
        public void BotSelectsAndCastsOnItsOwn()
        {
            var reaction = ScriptableObject.CreateInstance<BotReactionDefinition>();
            reaction.Spells = new[] { ScriptableObject.CreateInstance<BotSpellDefinition>() };
            scene.Bot.Reactions = new[] { reaction };
            scene.Start();

            GlobalContext.GetSignal<PauseBotsSignal>().Dispatch(false);

            Assert.True(scene.FramesUntil(() => scene.Me.Hitpoints < scene.Me.MaxHitpoints));
            scene.AssertNoException();
        }

        [Fact]
        public void KilledPlayerEndsTheMatchWithItsResult()
        {
            Serialized.Set(scene.Hero, "healthPoints", 10);
            scene.Start();
            MatchResultVO result = null;
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(r => result = r);

            MatchScene.Cast(scene.Me, MatchScene.FindChain(scene.Me, scene.Bolt));

            Assert.True(scene.FramesUntil(() => result != null));
            Assert.Same(scene.Me, result.Winner);
            Assert.Same(scene.Opponent, result.Loser);
            Assert.True(scene.Opponent.IsKilled);
            Assert.False(result.IsDraw);
            scene.AssertNoException();
        }
    }
}
