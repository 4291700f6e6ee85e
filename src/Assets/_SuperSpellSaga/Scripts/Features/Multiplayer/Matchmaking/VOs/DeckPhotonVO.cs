/*
 * Holds a deck as a list of card ids and serializes it as a count followed by the ids.
 */
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.VOs
{
	public class DeckPhotonVO
	{
		/// <summary>
		/// The constructor creates this list, so it is never null after construction, even for an
		/// empty deck.
		/// </summary>
		public readonly List<ObscuredLong> CardIds;

		public DeckPhotonVO() {
			this.CardIds = new List<ObscuredLong>();
		}
		
		public class Serializer : ISerializer<DeckPhotonVO>
		{			
			/// <summary>
			/// The format is an Int32 count followed by one Int64 per id. A 3-card deck takes 4 +
			/// 24 = 28 bytes. Deserialize reads back the same count before the ids, so the two
			/// methods must change together.
			/// </summary>
			public void Serialize(BinaryWriter writer, DeckPhotonVO value) {
				writer.Write(value.CardIds.Count);
				
				foreach (var cardId in value.CardIds) {
					writer.Write(cardId);
				}
			}

			public DeckPhotonVO Deserialize(BinaryReader reader) {
				var deck = new DeckPhotonVO();
				var count = reader.ReadInt32();
				for (var i = 0; i < count; i++) {
					deck.CardIds.Add(reader.ReadInt64());
				}

				return deck;
			}
		}
	}
}
