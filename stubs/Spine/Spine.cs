// A stand-in for the Spine runtime (Spine, Spine.Unity): a SkeletonAnimation component whose
// AnimationState plays one animation a track. Nothing is drawn and no skeleton data is read: each
// animation lasts a fixed second of animation time, advanced by the frames (times TimeScale), and
// raises Complete each time it reaches its end (once, or at every loop when it loops).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        internal string animationName;
        internal bool loop;
        internal float trackTime;
        internal int completions;

        public int TrackIndex { get; internal set; }
    }

    public class AnimationState
    {
        // The length given to every animation, in animation seconds.
        internal const float AnimationDuration = 1f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public float TimeScale { get; set; } = 1f;

        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, animationName = animationName, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        internal void Update(float deltaTime)
        {
            List<TrackEntry> entries = new List<TrackEntry>(tracks.Values);
            foreach (TrackEntry entry in entries)
            {
                if (!entry.loop && entry.completions > 0)
                    continue;
                entry.trackTime += deltaTime * TimeScale;
                int ends = (int)Math.Floor(entry.trackTime / AnimationDuration);
                while (entry.completions < ends && (entry.loop || entry.completions == 0))
                {
                    entry.completions++;
                    if (Complete != null)
                        Complete(entry);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        readonly Spine.AnimationState state = new Spine.AnimationState();

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }

    // Marks a string field that names an animation of the skeleton (an editor picker in Spine).
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimationAttribute : Attribute
    {
    }
}
