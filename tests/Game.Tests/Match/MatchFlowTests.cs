using System.Linq;
using _SuperSpellSaga.Scripts.Game.UI;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Components;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// A bot match of the shipped bot game mode (the menu's Play button starts it for a player past
    /// the tutorial) as the game scene runs it: the match loading
    /// controller plays the intro, loads the arena, spells, grids and match UI and starts the
    /// match; the player chains spell scrolls through the grid input (a tap on the panel of the
    /// spell being cast shows its details), the bot casts back, and a kill ends the match with its
    /// result, which the result dialog shows until a tap leads back to the menu; the PvP game mode,
    /// played offline against a bot, brings the area's match reward to its winner, shown in the
    /// result dialog.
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
        public void BotMatchIsPlayedToItsResult()
        {
            scene.Play();
            Assert.NotNull(Object.FindObjectOfType<MatchArena>());
            Assert.Equal(2, Object.FindObjectsOfType<MatchCharacter>().Length);
            Assert.Null(Object.FindObjectOfType<MatchIntroView>());
            MatchResultVO result = null;
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(r => result = r);

            Assert.True(scene.ChainUntil(() => result != null));

            Assert.False(result.IsDraw);
            Assert.True(result.Loser.IsKilled);
            Assert.False(result.Winner.IsKilled);
            Assert.True(scene.Me.Hitpoints < scene.Me.MaxHitpoints);
            Assert.Contains(Object.FindObjectsOfType<CharacterHitpointsPanel>(), panel => panel.GetComponentInChildren<TMP_Text>().text == "0");
            var widget = Assert.IsType<MatchResultDialog>(scene.Dialogs.GetForegroundDialog()).GetComponentInChildren<MatchResultWidget>();
            var tapArea = widget.GetComponent<ClickablePanel>();
            scene.Frames(1);
            Assert.True(scene.FramesUntil(() => tapArea.enabled, 20));
            Assert.Equal(result.Winner.IsLocalPlayer ? "Victory!" : "Defeat", widget.GetComponentInChildren<TMP_Text>().text);
            tapArea.OnPointerClick(new PointerEventData(EventSystem.current));

            // the loading curtain closes over the match, the menu loads behind it, and the curtain goes
            Assert.True(scene.FramesUntil(() => SceneManager.GetActiveScene().name == "Menu" && Object.FindObjectOfType<SceneLoadingCurtain>() == null, 50));
            Assert.True(scene.FramesUntil(() => scene.Dialogs.GetForegroundDialog() is MainDialog));
            Assert.False(GlobalContext.GetModel<ISceneModel>().IsLoadingScene);
            scene.AssertNoException();
        }

        [Fact]
        public void TapOnTheCastPanelShowsTheCastSpellsDetails()
        {
            scene.Load();
            var panel = Object.FindObjectOfType<MatchCastPanel>();
            var casting = false;
            GlobalContext.GetSignal<SpellCastStartedSignal>().AddListener(cast => casting |= cast.Caster == scene.Me);
            Assert.True(scene.ChainUntil(() => casting));

            // the player taps the panel of the spell being cast
            panel.OnPointerClick(new PointerEventData(EventSystem.current));
            scene.Frames(5);

            var details = Assert.IsType<SpellDetailsDialog>(scene.Dialogs.GetForegroundDialog());
            var name = details.GetComponentsInChildren<TMP_Text>().Single(text => text.name == "Name").text;
            Assert.Equal(panel.GetComponentInChildren<TMP_Text>().text, name);
            scene.AssertNoException();
        }

        [Fact]
        public void WonPvPMatchAgainstABotBringsTheAreasMatchReward()
        {
            scene.Load("GameModes/PvP");
            MatchResultVO result = null;
            Reward reward = null;
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(r => result = r);
            GlobalContext.GetSignal<RewardsReceivedSignal>().AddListener(r => reward = r);

            Assert.True(scene.ChainUntil(() => reward != null));

            Assert.Same(scene.Me, result.Winner);
            // the PvP match context's command took the result
            Assert.Contains("PvP match won", scene.Output);
            Assert.Equal(EConditionType.MATCH_REWARD, reward.ConditionType);
            var victory = Assert.IsType<MatchResultDialog>(scene.Dialogs.GetForegroundDialog()).GetComponentInChildren<MatchVictoryWidget>();
            Assert.True(scene.FramesUntil(() => reward.Rewards.All(r => victory.GetComponentsInChildren<CurrencyRewardCell>()
                .Any(cell => cell.GetComponentInChildren<TMP_Text>().text == "x" + r.Amount)), 50));
            scene.AssertNoException();
        }
    }
}
