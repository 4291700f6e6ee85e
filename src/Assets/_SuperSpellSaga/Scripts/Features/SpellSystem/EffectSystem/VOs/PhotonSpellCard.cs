/*
 * Serializes spell cards and decks of them. A card writes only its CardId and Level. On read, its
 * SpellDefinition is looked up again by CardId. A deck is written as a count followed by each
 * card.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using System.IO;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.CardDeck;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
	[Serializable]
	public class PhotonSpellCard : ISpellCard
	{
		/// <summary>
		/// Not serialized. Deserialize fills it from SpellDatabaseService using CardId, so that
		/// service must be registered before any card is read.
		/// </summary>
		public SpellDefinition SpellDefinition { get; internal set; }
		public ObscuredInt CardId { get; set; }
		public ObscuredInt Level { get; set; }

		public class Serializer : ISerializer<PhotonSpellCard>
		{
			public void Serialize(BinaryWriter writer, PhotonSpellCard value) {
				writer.Write(value.CardId);
				writer.Write(value.Level);
			}

			public PhotonSpellCard Deserialize(BinaryReader reader) {
				var value = new PhotonSpellCard {
					CardId = reader.ReadInt32(),
					Level = reader.ReadInt32()
				};
				
				value.SpellDefinition = GlobalContext.GetService<SpellDatabaseService>().GetSpell(value.CardId);
				return value;
			}
		}

		/// <summary>
		/// Two cards are equal when their spell definitions have the same Id. Level and CardId are
		/// not compared.
		/// </summary>
		public bool Equals(ISpellCard other) {
			return this.SpellDefinition.Id == other.SpellDefinition.Id;
		}
	}
	
	public class PhotonSpellCardDeck : SpellCardDeck
	{		
		public class Serializer : ISerializer<PhotonSpellCardDeck>
		{
			private PhotonSpellCard.Serializer spellSerializer;

			public Serializer() {
				this.spellSerializer = new PhotonSpellCard.Serializer();
			}
			
			/// <summary>
			/// Each card is cast to PhotonSpellCard before it is written, so the deck is expected
			/// to hold only that type.
			/// </summary>
			public void Serialize(BinaryWriter writer, PhotonSpellCardDeck value) {
				writer.Write(value.Count);
				
				foreach (var spell in value) {
					this.spellSerializer.Serialize(writer, spell as PhotonSpellCard);
				}
			}

			/// <summary>
			/// Reads the Int32 count written by Serialize, then that many cards. A count of zero
			/// gives an empty deck.
			/// </summary>
			public PhotonSpellCardDeck Deserialize(BinaryReader reader) {
				var deck = new PhotonSpellCardDeck();
				
				var count = reader.ReadInt32();
				for (var i = 0; i < count; i++) {
					var spell = this.spellSerializer.Deserialize(reader);
					deck.Add(spell);
				}

				return deck;
			}
		}
	}
}
