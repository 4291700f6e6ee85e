using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// The match's own displays in a bot match: each side's match level and experience, which
    /// follow the player's casts, and the intro with both players and the stake a win brings.
    /// </summary>
    [Collection("GlobalContext")]
    public class MatchDisplayTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void LocalSideShowsTheLevelAndExperienceThatCastsBring()
        {
            scene.Load();
            var side = Object.FindObjectsOfType<CharacterIngameUIProjector>().Single(p => !(p is OpponentIngameUIProjector));
            var level = side.GetComponentInChildren<ManaLevelPanel>().GetComponentInChildren<TMP_Text>();
            var bar = side.GetComponentInChildren<ManaLevelProgressBar>().GetComponentsInChildren<Image>().First(image => image.name == "Bar");
            Assert.Equal("1", level.text);

            Assert.True(scene.ChainUntil(() => scene.Me.XP > 0));
            Assert.True(scene.FramesUntil(() => bar.fillAmount == scene.Me.XP / (float)scene.Me.GetTotalRequiredXpForNextLevel(), 10));
            Assert.True(scene.ChainUntil(() => scene.Me.Level > 1));

            // the level-up plays, then the panel shows the new level
            Assert.True(scene.FramesUntil(() => level.text == scene.Me.Level.ToString(), 10));
            Assert.True(scene.FramesUntil(() => bar.fillAmount == scene.Me.XP / (float)scene.Me.GetTotalRequiredXpForNextLevel(), 10));
            scene.AssertNoException();
        }

        [Fact]
        public void BotMatchIntroShowsBothPlayersAndTheStake()
        {
            scene.Load(MatchScene.BotGameMode, () => Object.FindObjectOfType<PvPMatchIntroView>() != null);
            scene.Frames(1);

            var texts = Object.FindObjectOfType<PvPMatchIntroView>().GetComponentsInChildren<TMP_Text>();
            Assert.Equal(new string[] { scene.Me.PlayerProfile.PlayerName, scene.Opponent.PlayerProfile.PlayerName },
                texts.Where(text => text.name == "Name").Select(text => text.text));
            Assert.Equal("50", texts.Single(text => text.name == "Stake").text);
            // without the intro's sounds the match goes on to its start
            Assert.True(scene.FramesUntil(() => GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning));
            scene.AssertNoException();
        }
    }
}
