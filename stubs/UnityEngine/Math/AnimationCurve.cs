// Stand-in for the Unity engine's AnimationCurve: keys in time order, evaluated by cubic Hermite
// interpolation between neighbouring keys' tangents, clamped to the first and last key outside them.
// JSON (Newtonsoft) sees the fields only, as Unity's serializer does, not the computed properties.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// A curve through keyframes.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.Fields)]
    public class AnimationCurve
    {
        /// <summary>The keys; kept in time order.</summary>
        public Keyframe[] keys;

        public AnimationCurve()
        {
            keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            SortKeys();
        }

        /// <summary>The number of keys.</summary>
        public int length => keys == null ? 0 : keys.Length;

        public Keyframe this[int index] => keys[index];

        /// <summary>
        /// The curve's value at <paramref name="time"/>: 0 with no keys, the first or last key's value
        /// before or after the keys, otherwise the Hermite spline between the two keys around it.
        /// A segment whose outgoing or incoming tangent is infinite holds its first key's value.
        /// </summary>
        public float Evaluate(float time)
        {
            int count = length;
            if (count == 0)
            {
                return 0f;
            }
            SortKeys();
            if (count == 1 || time <= keys[0].time)
            {
                return keys[0].value;
            }
            if (time >= keys[count - 1].time)
            {
                return keys[count - 1].value;
            }
            int next = 1;
            while (keys[next].time < time)
            {
                next++;
            }
            Keyframe k0 = keys[next - 1];
            Keyframe k1 = keys[next];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }

        private void SortKeys()
        {
            if (keys == null)
            {
                keys = new Keyframe[0];
                return;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (keys[i].time < keys[i - 1].time)
                {
                    Keyframe[] sorted = (Keyframe[])keys.Clone();
                    Array.Sort(Array.ConvertAll(sorted, k => k.time), sorted);
                    keys = sorted;
                    return;
                }
            }
        }
    }
}
