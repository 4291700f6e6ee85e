/*
 * Checks whether a Spine skeleton's data has an animation with the given name.
 */
using Spine.Unity;

namespace Assets._SuperSpellSaga.Scripts.Extensions
{
    public static class SkeletonAnimationExtensions
    {
        public static bool HasAnimation(this SkeletonAnimation skeleton, string animationName)
        {
            return skeleton.Skeleton.data.FindAnimation(animationName) != null;
        }
    }
}
