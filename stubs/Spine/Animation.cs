// Stand-in for the skeletal animation runtime's Animation: a named animation of a skeleton, with its
// length in seconds; nothing is posed. It is read from a SkeletonDataAsset's data.
using System;
using UnityEngine;

namespace Spine
{
    [Serializable]
    public class Animation
    {
        [SerializeField]
        private string name;

        [SerializeField]
        private float duration;

        private Animation()
        {
        }

        internal Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public string Name => name;

        /// <summary>The length of one play, in seconds.</summary>
        internal float Duration => duration;
    }
}
