/*
 * Holds a character id and its hit points, serialized as an Int64 followed by an Int32.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
	[Serializable]
	public class CharacterPhotonVO
	{
		public ObscuredLong CharacterId;
		public ObscuredInt HitPoints;

		public class Serializer : ISerializer<CharacterPhotonVO>
		{
			public void Serialize(BinaryWriter writer, CharacterPhotonVO value) {
				writer.Write(value.CharacterId);
				writer.Write(value.HitPoints);
			}

			/// <summary>
			/// The read order must match the write order in Serialize: the 8-byte id first, then
			/// the 4-byte hit points.
			/// </summary>
			public CharacterPhotonVO Deserialize(BinaryReader reader) {
				return new CharacterPhotonVO {
					CharacterId = reader.ReadInt64(),
					HitPoints = reader.ReadInt32()
				};
			}
		}
	}
}
