// Stand-in for the anti-cheat library's ObscuredBool (CodeStage.AntiCheat.ObscuredTypes): holds a
// plain bool, with no encryption, and behaves as a bool. Serializes with Newtonsoft.Json as its
// plain value.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// A bool, converted to and from bool implicitly.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private bool value;

        private ObscuredBool(bool value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return value.value;
        }

        public static bool operator ==(ObscuredBool a, ObscuredBool b)
        {
            return a.value == b.value;
        }

        public static bool operator !=(ObscuredBool a, ObscuredBool b)
        {
            return a.value != b.value;
        }

        public bool Equals(ObscuredBool other)
        {
            return this.value == other.value;
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredBool other)
            {
                return this.value == other.value;
            }
            return obj is bool plain && this.value == plain;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
