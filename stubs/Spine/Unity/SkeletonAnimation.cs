// Stand-in for the skeletal animation runtime's SkeletonAnimation: the component that plays a
// skeleton's animations in the scene. It keeps the animations asked for on its AnimationState and
// advances them on each frame of the host's frame loop; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField]
        private SkeletonDataAsset skeletonDataAsset;

        // Read-only, so a copy made by Instantiate gets its own rather than sharing this one's.
        private readonly AnimationState animationState;
        private readonly Skeleton skeleton;

        public SkeletonAnimation()
        {
            animationState = new AnimationState(GetSkeletonData);
            skeleton = new Skeleton(GetSkeletonData);
        }

        public AnimationState state => animationState;

        public Skeleton Skeleton => skeleton;

        private SkeletonData GetSkeletonData()
        {
            return skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : SkeletonData.Empty;
        }

        private void Update()
        {
            animationState.Update(Time.deltaTime);
        }
    }
}
