using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.UI;
using _SuperSpellSaga.Scripts;
using _SuperSpellSaga.Scripts.Features.Emotes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// The match UI's emote panel in a bot match of the shipped data: it holds the game database's
    /// emotes; a tapped entry shows its emote over the player and closes the panel; the bot emotes
    /// on its own after a hit.
    /// </summary>
    [Collection("GlobalContext")]
    public class EmoteTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        private static Transform Child(Component parent, string name)
        {
            return parent.GetComponentsInChildren<Transform>(true).First(child => child.name == name);
        }

        [Fact]
        public void TappedEmotesAreShownAndTheBotEmotesToo()
        {
            // The bot draws its chattiness (0 to 2 times its definition's) from the engine's random
            // numbers; they start from a known state, so it is near its definition's, not near none.
            Random.InitState(2);
            scene.Load();
            var emotes = Object.FindObjectOfType<EmoteManager>();
            var localAnchor = Child(emotes, "Local");
            var entries = emotes.GetComponentsInChildren<EmoteEntryRenderer>(true);
            var panel = Child(emotes, "Selection").GetComponent<VisbilityAnimator>();
            var open = Child(emotes, "Open").GetComponent<Button>();
            open.onClick.Invoke();
            Assert.True(panel.IsVisible);

            entries[0].GetComponent<Button>().onClick.Invoke();
            open.onClick.Invoke();
            entries[1].GetComponent<Button>().onClick.Invoke();

            Assert.Equal(2, localAnchor.childCount);
            Assert.False(panel.IsVisible);
            Assert.True(localAnchor.GetChild(1).GetComponent<PlayableComponent>().IsPlaying);
            // The bot greets within three seconds of the start; after that it emotes on a hit (or a block).
            scene.Frames(40);
            var reacted = false;
            GlobalContext.GetSignal<ShowMatchEmoteSignal>().AddListener(emote => reacted |= emote.Player == scene.Opponent);
            Assert.True(scene.ChainUntil(() => reacted));
            Assert.True(Child(emotes, "Opponent").childCount > 0);
            scene.AssertNoException();
        }
    }
}
