// Stand-in for the skeletal animation runtime's SkeletonData: the animations a skeleton has, by name.
using System.Linq;

namespace Spine
{
    public class SkeletonData
    {
        /// <summary>The data of a component that has no data asset: no animations.</summary>
        internal static readonly SkeletonData Empty = new SkeletonData(new Animation[0]);

        private readonly Animation[] animations;

        internal SkeletonData(Animation[] animations)
        {
            this.animations = animations;
        }

        /// <summary>The animation of that name, or null.</summary>
        public Animation FindAnimation(string animationName)
        {
            return animations.FirstOrDefault(a => a != null && a.Name == animationName);
        }
    }
}
