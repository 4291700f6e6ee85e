// Stand-in for the anti-cheat library's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): holds a
// plain float, with no encryption, and behaves as a float. Serializes with Newtonsoft.Json as its
// plain value.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// A float, converted to and from float implicitly.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable
    {
        private float value;

        private ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.value;
        }

        public static ObscuredFloat operator ++(ObscuredFloat input)
        {
            return new ObscuredFloat(input.value + 1);
        }

        public static ObscuredFloat operator --(ObscuredFloat input)
        {
            return new ObscuredFloat(input.value - 1);
        }

        public static bool operator ==(ObscuredFloat a, ObscuredFloat b)
        {
            return a.value == b.value;
        }

        public static bool operator !=(ObscuredFloat a, ObscuredFloat b)
        {
            return a.value != b.value;
        }

        /// <summary>
        /// Would encrypt the value again with a new key; the value is held plainly, so nothing
        /// changes.
        /// </summary>
        public void ApplyNewCryptoKey()
        {
        }

        public bool Equals(ObscuredFloat other)
        {
            return this.value.Equals(other.value);
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredFloat other)
            {
                return this.value.Equals(other.value);
            }
            return obj is float plain && this.value.Equals(plain);
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override string ToString()
        {
            return this.value.ToString();
        }

        public int CompareTo(ObscuredFloat other)
        {
            return this.value.CompareTo(other.value);
        }

        public int CompareTo(object obj)
        {
            if (obj is ObscuredFloat other)
            {
                return this.value.CompareTo(other.value);
            }
            return this.value.CompareTo(obj);
        }
    }
}
