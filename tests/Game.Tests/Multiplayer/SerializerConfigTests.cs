/*
 * Sends the game's Photon VOs through a real Photon event in offline mode and checks they come
 * back intact. The test installs a context with the MatchFixture bindings and
 * PhotonSerializerConfig, creates an offline room, and dispatches one event carrying a spell VO, a
 * player profile, a player id, a turn handshake, a spell cast and a debug VO. After three frames
 * it compares the received array with what was sent. Each Fields helper flattens one VO type to a
 * string, so a field lost or changed by serialization shows up as unequal strings. The finally
 * block disposes the event, disconnects and uninstalls the context even when an assert fails.
 */
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Multiplayer
{
    /// <summary>
    /// Putting the class in the xUnit collection "Engine" stops it running in parallel with the
    /// other tests in that collection, which share the static PhotonNetwork and GlobalContext.
    /// </summary>
    [Collection("Engine")]
    public class SerializerConfigTests
    {
        /// <summary>
        /// Installs PhotonSerializerConfig as the core context does, sends one of each VO it names in
        /// one event, and reads every field that the VO's serializer writes back off the received copy.
        /// </summary>
        [Fact]
        public void EveryVoOfTheConfigComesBackEqualThroughAnEvent()
        {
            var spell = ScriptableObject.CreateInstance<SpellDefinition>();
            // The spell gets id 7 so that the deck card with CardId 7 below resolves to this same
            // object through the fixture's spell database.
            JsonUtility.FromJsonOverwrite("{\"id\":7}", spell);
            var match = new MatchFixture(spell);
            // If the install fails, the assert stops the test before the try, so the finally block
            // never uninstalls a context this test did not install.
            Assert.True(GlobalContext.InstallContext(new GameContext("serializers", match, new PhotonSerializerConfig())));
            var photonEvent = new PhotonEvent<object[]>(201);
            try
            {
                PhotonNetwork.offlineMode = true;
                // In offline mode CreateRoom succeeds without a server, which gives the event a
                // room to be sent in.
                Assert.True(PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 2 }, TypedLobby.Default));
                var me = match.Me;
                var them = match.Them;

                var spellVo = new SpellPhotonVO(me.PlayerId, 3, 5, 40);
                spellVo.SpellChain.Add(11L);
                spellVo.SpellChain.Add(12L);
                var deck = new PhotonSpellCardDeck { new PhotonSpellCard { CardId = 7, Level = 2 } };
                var profile = new PhotonPlayerProfile(deck)
                {
                    PlayerId = them.PlayerId, PlayerName = "them", Elo = 1200, HeroId = "hero",
                    CharacterDefinitionId = 4, CharacterLevel = 6, AreaId = 2
                };
                var handshake = new TurnHandshakeVO(me.PlayerId, 9, 123456789L);
                handshake.Actions.Add(new SelectEntryAction(me, 10, 21));
                handshake.Actions.Add(new DeselectEntryAction(me, 10, 22));
                var cast = new SpellCastVO(new SimpleSpellCard(3, spell), me, 8, 2, 30, 4);
                var debug = new PvPDebugVO { Sender = "me", GameHash = 5, TotalPlayerHash = 6, CurrentTurn = 7, CurrentTick = 8 };
                debug.Players.Add(new PvPDebugVO.PlayerDebugVO { PlayerName = "me", PlayerHash = 1, PlayerLevel = 2, PlayerHitPoiints = 3, GridHash = 4, EntryCount = 5 });
                var sent = new object[] { spellVo, profile, me.PlayerId, handshake, cast, debug };

                object[] received = null;
                photonEvent.EventSignal.AddListener((data, senderId) => received = data);
                Assert.True(photonEvent.Dispatch(sent, true));
                // The received array is only checked after three frames have run.
                Frames.Run(3);

                Assert.NotNull(received);
                // NotSame on each pair shows that every item was rebuilt on receipt, not handed
                // back by reference. Zip stops at the shorter array, but indexing up to
                // received[5] below fails if items are missing.
                Assert.All(sent.Zip(received, (a, b) => (a, b)), pair => Assert.NotSame(pair.a, pair.b));
                var spellBack = (SpellPhotonVO)received[0];
                Assert.Equal(Fields(spellVo), Fields(spellBack));
                var profileBack = (PhotonPlayerProfile)received[1];
                Assert.Equal(Fields(profile), Fields(profileBack));
                // The card comes back with the very same SpellDefinition, looked up by CardId 7 in
                // the database the fixture bound.
                Assert.Same(spell, profileBack.Deck.Single().SpellDefinition);
                Assert.Equal(me.PlayerId, received[2]);
                var handshakeBack = (TurnHandshakeVO)received[3];
                Assert.Equal(Fields(handshake), Fields(handshakeBack));
                var castBack = (SpellCastVO)received[4];
                Assert.Equal(Fields(cast), Fields(castBack));
                // The debug VO is compared through its ToString output rather than through a
                // Fields helper.
                Assert.Equal(debug.ToString(), ((PvPDebugVO)received[5]).ToString());
            }
            finally
            {
                photonEvent.Dispose();
                Frames.Disconnect();
                GlobalContext.UninstallContext("serializers");
            }
        }

        private static string Fields(SpellPhotonVO vo)
        {
            return $"{vo.CasterId} {vo.CastTurn} {vo.ExecutionTurn} {vo.Power} {string.Join(",", vo.SpellChain)}";
        }

        private static string Fields(PhotonPlayerProfile vo)
        {
            var cards = vo.Deck.Cast<PhotonSpellCard>().Select(card => $"{card.CardId}/{card.Level}");
            return $"{vo.PlayerId} {vo.PlayerName} {vo.Elo} {vo.HeroId} {vo.CharacterDefinitionId} {vo.CharacterLevel} {vo.AreaId} {string.Join(",", cards)}";
        }

        private static string Fields(TurnHandshakeVO vo)
        {
            // Each action is flattened to its type name, owner id, chain id, creation tick,
            // execution turn and entry id. The cast throws for any action that is not an
            // AEntrySelectionAction; this handshake holds only select and deselect actions.
            var actions = vo.Actions.Select(action => $"{action.GetType().Name}/{action.Owner.PlayerId}/{action.ActionChainId}/{action.CreationTick}/{action.ExecutionTurn}"
                + "/" + ((AEntrySelectionAction)action).EntryId);
            return $"{vo.PlayerId} {vo.Turn} {vo.GameStateHash} {string.Join(",", actions)}";
        }

        private static string Fields(SpellCastVO vo)
        {
            // The spell is compared by its Id, because it is rebuilt on receipt rather than sent
            // as the same object.
            return $"{vo.Caster.PlayerId} {vo.Spell.Id} {vo.SpellLevel} {vo.CastTurn} {vo.CastDurationTicks} {vo.SpellLength} {vo.CastPower}";
        }
    }
}
