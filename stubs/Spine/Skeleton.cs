// Stand-in for the skeletal animation runtime's Skeleton: the posed instance of a skeleton on a
// component; here it gives only the data of the component's data asset (nothing is posed).
using System;

namespace Spine
{
    public class Skeleton
    {
        private readonly Func<SkeletonData> source;

        internal Skeleton(Func<SkeletonData> source)
        {
            this.source = source;
        }

        /// <summary>The skeleton's data, from its component's current data asset.</summary>
        public SkeletonData data => source();
    }
}
