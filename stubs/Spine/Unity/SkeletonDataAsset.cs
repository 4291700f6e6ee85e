// Stand-in for the skeletal animation runtime's SkeletonDataAsset: the data asset of a skeleton that its
// components play. Its data, in this stand-in's own form, is the list of the skeleton's animations, e.g.
// {"animations": [{"name": "Idle", "duration": 1.5}, {"name": "Victory", "duration": 2}]}.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        [SerializeField]
        private Spine.Animation[] animations = new Spine.Animation[0];

        internal SkeletonData GetSkeletonData()
        {
            return new SkeletonData(animations ?? new Spine.Animation[0]);
        }
    }
}
