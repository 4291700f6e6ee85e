// Stand-in for the anti-cheat library's ObscuredString (CodeStage.AntiCheat.ObscuredTypes): a
// class holding a plain string, with no encryption, that behaves as that string. A null string
// converts to a null ObscuredString and back. Serializes with Newtonsoft.Json as its plain value.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// A string, converted to and from string implicitly; equal to another ObscuredString or a
    /// string with the same characters.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        private readonly string value;

        private ObscuredString(string value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return value?.value;
        }

        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            return string.Equals(a?.value, b?.value);
        }

        public static bool operator !=(ObscuredString a, ObscuredString b)
        {
            return !string.Equals(a?.value, b?.value);
        }

        public bool Equals(ObscuredString other)
        {
            return !(other is null) && string.Equals(this.value, other.value);
        }

        public override bool Equals(object obj)
        {
            if (obj is ObscuredString other)
            {
                return string.Equals(this.value, other.value);
            }
            return obj is string plain && string.Equals(this.value, plain);
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override string ToString()
        {
            return this.value;
        }
    }
}
