// Stand-in for the skeletal animation runtime's AnimationState: the animation playing on each track and
// the ones queued after it. Its component advances it with the host's frames; a queued entry takes the
// track over once the one before it has played for the entry's delay (a delay of 0 or less counts from
// the end of that one's first play, as its duration gives it).
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        private static readonly Animation EmptyAnimation = new Animation("<empty>", 0f);

        private readonly Func<SkeletonData> data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(Func<SkeletonData> data)
        {
            this.data = data;
        }

        /// <summary>Plays the animation on the track now, dropping what played or was queued there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(Find(animationName), loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>Queues the animation after the track's last entry (an empty track plays it at once).</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry(Find(animationName), loop);
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                SetCurrent(trackIndex, entry);
                return entry;
            }
            while (last.Next != null)
            {
                last = last.Next;
            }
            entry.Delay = delay <= 0f ? last.Animation.Duration + delay : delay;
            last.Next = entry;
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Replaces what each track plays (and has queued) with an empty animation.</summary>
        public void SetEmptyAnimations(float mixDuration)
        {
            for (var i = 0; i < tracks.Count; i++)
            {
                if (tracks[i] != null)
                {
                    tracks[i] = new TrackEntry(EmptyAnimation, false) { MixDuration = mixDuration };
                }
            }
        }

        /// <summary>Advances every track by the seconds, starting the queued entries that are due.</summary>
        internal void Update(float delta)
        {
            for (var i = 0; i < tracks.Count; i++)
            {
                var current = tracks[i];
                if (current == null)
                {
                    continue;
                }
                current.TrackTime += delta * current.timeScale;
                while (current.Next != null && current.TrackTime >= current.Next.Delay)
                {
                    var next = current.Next;
                    next.TrackTime = current.TrackTime - next.Delay;
                    current = next;
                }
                tracks[i] = current;
            }
        }

        private Animation Find(string animationName)
        {
            var animation = data().FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            }
            return animation;
        }

        private void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            tracks[trackIndex] = entry;
        }
    }
}
