/*
 * Holds one spell definition id and serializes it as a single 64-bit integer.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.VOs
{
	public class CardPhotonVO
	{
		public ObscuredLong SpellDefinitionId;
	
		public class Serializer : ISerializer<CardPhotonVO>
		{			
			public void Serialize(BinaryWriter writer, CardPhotonVO value) {
				// The ObscuredLong is written as a plain long, which is why Deserialize reads it
				// back with ReadInt64.
				writer.Write(value.SpellDefinitionId);
			}

			public CardPhotonVO Deserialize(BinaryReader reader) {
				return new CardPhotonVO {
					SpellDefinitionId = reader.ReadInt64()
				};
			}
		}
	}
}
