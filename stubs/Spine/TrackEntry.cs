// Stand-in for the skeletal animation runtime's TrackEntry: one animation played, or queued, on a track
// of an AnimationState, with the settings asked for and how far it has played.
namespace Spine
{
    public class TrackEntry
    {
        /// <summary>How fast the entry plays against the frame time; 1 is as authored.</summary>
        public float timeScale = 1f;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }

        public Animation Animation { get; }

        /// <summary>The seconds over which it blends in from the entry before it (kept; nothing is blended).</summary>
        public float MixDuration { get; set; }

        internal bool Loop { get; }

        /// <summary>For a queued entry: the time, on the track time of the entry before it, at which it starts.</summary>
        internal float Delay { get; set; }

        /// <summary>The seconds it has played, scaled by timeScale.</summary>
        internal float TrackTime { get; set; }

        /// <summary>The entry queued to play after this one.</summary>
        internal TrackEntry Next { get; set; }
    }
}
