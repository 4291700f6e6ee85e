/*
 * Identifies a player by a string id held in an ObscuredString, with equality, ordering, hashing
 * and text all based on that id. The nested Serializer writes the id as one BinaryWriter string
 * and reads it back with ReadString, so both sides use the same length-prefixed string form.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities
{
    public class PlayerId : IEquatable<PlayerId>, IComparable<PlayerId>
    {
        public class Serializer : ISerializer<PlayerId>
        {
            public void Serialize(BinaryWriter writer, PlayerId value)
            {
                writer.Write(value.id);
            }

            public PlayerId Deserialize(BinaryReader reader)
            {
                return new PlayerId(reader.ReadString());
            }
        }

        private readonly ObscuredString id;

        public PlayerId(ObscuredString id)
        {
            this.id = id;
        }

        public bool Equals(PlayerId other)
        {
            return string.Equals(id, other.id);
        }

        public int CompareTo(PlayerId other)
        {
            // The ordinal comparison sorts by character codes, so "Z" comes before "a" (90 < 97),
            // and upper case sorts ahead of lower case.
            return string.CompareOrdinal(id, other.id);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a PlayerId, null included, is never equal.
            var value = obj as PlayerId;
            if (value != null)
            {
                return Equals(value);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override string ToString()
        {
            return id.ToString();
        }
    }
}
