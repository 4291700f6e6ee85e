// Stand-in for the anti-cheat library's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): holds a
// plain int, with no encryption, and behaves as an int. Serializes with Newtonsoft.Json as its
// plain value.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// An int, converted to and from int implicitly.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable
    {
        private int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.value;
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            return new ObscuredInt(input.value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            return new ObscuredInt(input.value - 1);
        }

        public static bool operator ==(ObscuredInt a, ObscuredInt b)
        {
            return a.value == b.value;
        }

        public static bool operator !=(ObscuredInt a, ObscuredInt b)
        {
            return a.value != b.value;
        }

        /// <summary>
        /// The plain value (nothing is encrypted here).
        /// </summary>
        public int GetDecrypted()
        {
            return this.value;
        }

        /// <summary>
        /// Would encrypt the value again with a new key; the value is held plainly, so nothing
        /// changes.
        /// </summary>
        public void ApplyNewCryptoKey()
        {
        }

        public bool Equals(ObscuredInt other)
        {
            return this.value == other.value;
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredInt other)
            {
                return this.value == other.value;
            }
            return obj is int plain && this.value == plain;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override string ToString()
        {
            return this.value.ToString();
        }

        public int CompareTo(ObscuredInt other)
        {
            return this.value.CompareTo(other.value);
        }

        public int CompareTo(object obj)
        {
            if (obj is ObscuredInt other)
            {
                return this.value.CompareTo(other.value);
            }
            return this.value.CompareTo(obj);
        }
    }
}
