/*
 * A profile for a human player that can be turned into a byte stream and rebuilt from one. It
 * writes the player id, then the scalar fields, then the deck, each with its own serializer.
 * Reading uses the same order.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using UnityUtilities.Persistence.Serializers.api;
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
	[Serializable]
	public class PhotonPlayerProfile : IPlayerProfile
	{
		public PlayerId PlayerId { get; set; }
		public ObscuredString PlayerName { get; set; }
		public EPlayerTypes PlayerType => EPlayerTypes.Human;
		public ObscuredInt Elo { get; set; }
		public ObscuredString HeroId { get; set; }
		public ObscuredInt CharacterDefinitionId { get; set; }
		public ObscuredInt CharacterLevel { get; set; }
		public ObscuredInt AreaId { get; set; }
		/// <summary>
		/// Read-only through the interface. The deck is set only by the constructor or by the
		/// nested Serializer, which can reach the private field.
		/// </summary>
		public ISpellCardDeck Deck => this.deck;

		private PhotonSpellCardDeck deck;
		
		public PhotonPlayerProfile(PhotonSpellCardDeck deck) {
			this.deck = deck;
		}

		public class Serializer : ISerializer<PhotonPlayerProfile>
		{
			private readonly ISerializer<PlayerId> playerIdSerializer;
			private readonly ISerializer<PhotonSpellCardDeck> deckSerializer;
			
			public Serializer() {
				this.playerIdSerializer = new PlayerId.Serializer();
				this.deckSerializer = new PhotonSpellCardDeck.Serializer();
			}
			
			/// <summary>
			/// Field order is the wire format. Strings go through BinaryWriter's length-prefixed
			/// encoding and the ObscuredInt values as plain Int32. Adding or reordering a field
			/// requires the same change in Deserialize.
			/// </summary>
			public void Serialize(BinaryWriter writer, PhotonPlayerProfile value) {
				this.playerIdSerializer.Serialize(writer, value.PlayerId);
				writer.Write(value.PlayerName);
				writer.Write(value.Elo);
				writer.Write(value.HeroId);
				writer.Write(value.CharacterDefinitionId);
				writer.Write(value.CharacterLevel);
				writer.Write(value.AreaId);
				
				this.deckSerializer.Serialize(writer, value.deck);
			}

			public PhotonPlayerProfile Deserialize(BinaryReader reader) {
				// The profile is created with a null deck because the deck bytes come last. The
				// deck is then read and assigned to the private field directly, since Deck has no
				// setter.
				var profile = new PhotonPlayerProfile(null) {
					PlayerId = this.playerIdSerializer.Deserialize(reader),
					PlayerName = reader.ReadString(),
					Elo = reader.ReadInt32(),
					HeroId = reader.ReadString(),
					CharacterDefinitionId = reader.ReadInt32(),
					CharacterLevel = reader.ReadInt32(),
					AreaId = reader.ReadInt32()
				};
				
				profile.deck = this.deckSerializer.Deserialize(reader);
				return profile;
			}
		}
	}
}
