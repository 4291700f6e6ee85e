// Stand-in for the anti-cheat library's ObscuredLong (CodeStage.AntiCheat.ObscuredTypes): holds a
// plain long, with no encryption, and behaves as a long. Serializes with Newtonsoft.Json as its
// plain value.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// A long, converted to and from long implicitly.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>, IComparable
    {
        private long value;

        private ObscuredLong(long value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value.value;
        }

        public static ObscuredLong operator ++(ObscuredLong input)
        {
            return new ObscuredLong(input.value + 1);
        }

        public static ObscuredLong operator --(ObscuredLong input)
        {
            return new ObscuredLong(input.value - 1);
        }

        public static bool operator ==(ObscuredLong a, ObscuredLong b)
        {
            return a.value == b.value;
        }

        public static bool operator !=(ObscuredLong a, ObscuredLong b)
        {
            return a.value != b.value;
        }

        public bool Equals(ObscuredLong other)
        {
            return this.value == other.value;
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredLong other)
            {
                return this.value == other.value;
            }
            // A boxed plain long of the same value also counts as equal here; the library's
            // ObscuredLong.Equals(object) returns false for anything that is not an ObscuredLong.
            return obj is long plain && this.value == plain;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override string ToString()
        {
            return this.value.ToString();
        }

        public int CompareTo(ObscuredLong other)
        {
            return this.value.CompareTo(other.value);
        }

        public int CompareTo(object obj)
        {
            if (obj is ObscuredLong other)
            {
                return this.value.CompareTo(other.value);
            }
            return this.value.CompareTo(obj);
        }
    }
}
