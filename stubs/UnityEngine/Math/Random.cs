// Stand-in for the Unity engine's Random: one global, seedable xorshift128 generator giving
// Range (int: max excluded; float: both ends included), value and points in the unit sphere.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Global pseudo-random generator. The same seed gives the same sequence.
    /// </summary>
    public static class Random
    {
        private static uint s0;
        private static uint s1;
        private static uint s2;
        private static uint s3;

        static Random()
        {
            InitState(Environment.TickCount);
        }

        /// <summary>
        /// The generator's full state, to save and restore a sequence.
        /// </summary>
        [Serializable]
        public struct State
        {
            public uint s0;
            public uint s1;
            public uint s2;
            public uint s3;
        }

        public static State state
        {
            get { return new State { s0 = s0, s1 = s1, s2 = s2, s3 = s3 }; }
            set
            {
                s0 = value.s0;
                s1 = value.s1;
                s2 = value.s2;
                s3 = value.s3;
            }
        }

        /// <summary>
        /// Seeds the generator; the four state words are spread from the seed.
        /// </summary>
        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => (NextUInt() & 0x7FFFFFu) / 8388607f;

        /// <summary>
        /// An int from <paramref name="minInclusive"/> up to but not including <paramref name="maxExclusive"/>;
        /// <paramref name="minInclusive"/> when the two are equal. When max is below min the range runs
        /// downwards: max is included and min excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (minInclusive < maxExclusive)
            {
                uint span = (uint)((long)maxExclusive - minInclusive);
                return (int)(minInclusive + (long)(NextUInt() % span));
            }
            uint downSpan = (uint)((long)minInclusive - maxExclusive);
            return (int)(minInclusive - (long)(NextUInt() % downSpan));
        }

        /// <summary>A float between the two bounds, both included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>A point inside or on the sphere of radius 1 around the origin.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        private static uint NextUInt()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }
    }
}
