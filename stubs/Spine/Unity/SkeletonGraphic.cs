// Stand-in for the skeletal animation runtime's SkeletonGraphic: the UI component that plays a
// skeleton's animations on a canvas. It keeps the animations asked for on its AnimationState and
// advances them on each frame of the host's frame loop; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        [SerializeField]
        private SkeletonDataAsset skeletonDataAsset;

        // Read-only, so a copy made by Instantiate gets its own rather than sharing this one's.
        private readonly AnimationState animationState;

        public SkeletonGraphic()
        {
            animationState = new AnimationState(() => SkeletonData);
        }

        public AnimationState AnimationState => animationState;

        public SkeletonData SkeletonData => skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : SkeletonData.Empty;

        private void Update()
        {
            animationState.Update(Time.deltaTime);
        }
    }
}
