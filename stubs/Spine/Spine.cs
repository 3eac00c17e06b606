// Stand-in for the Spine runtime (Spine, and SkeletonAnimation as its Unity side declares it): animations are kept by name and last a nominal second.
using UnityEngine;

namespace Spine
{
    public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public string AnimationName { get; internal set; }
        public bool Loop { get; set; }
        public float Time { get; set; }
        public float EndTime { get; set; } = 1f;
        public float Delay { get; set; }
        internal int loopsDone;
        internal TrackEntry next;
    }

    public class AnimationState
    {
        readonly System.Collections.Generic.Dictionary<int, TrackEntry> tracks = new System.Collections.Generic.Dictionary<int, TrackEntry>();
        public event CompleteDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var e = new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
            // Any name is accepted and plays for one second. The Spine runtime throws when the
            // skeleton data has no animation by that name.
            tracks[trackIndex] = e;
            return e;
        }
        /// <summary>Queues an animation after the track's current one (delay &lt;= 0: when the current one ends).</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null) return SetAnimation(trackIndex, animationName, loop);
            while (last.next != null) last = last.next;
            return last.next = new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop, Delay = delay <= 0 ? last.EndTime + delay : delay };
        }
        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var e) ? e : null;
        public void ClearTracks() => tracks.Clear();

        /// <summary>Moves every track on; Complete fires each time a track reaches the end of its animation.</summary>
        public void Update(float delta)
        {
            foreach (var e in new System.Collections.Generic.List<TrackEntry>(tracks.Values))
            {
                e.Time += delta;
                if (e.next != null && e.Time >= e.next.Delay)
                {
                    if (e.loopsDone == 0 && e.Time >= e.EndTime) { e.loopsDone++; Complete?.Invoke(this, e.TrackIndex, e.loopsDone); }
                    if (GetCurrent(e.TrackIndex) == e) { e.next.Time = e.Time - e.next.Delay; tracks[e.TrackIndex] = e.next; }
                    continue;
                }
                if (!e.Loop && e.loopsDone > 0) continue;
                while (e.EndTime > 0 && e.Time >= e.EndTime * (e.loopsDone + 1) && (e.Loop || e.loopsDone == 0))
                {
                    e.loopsDone++;
                    Complete?.Invoke(this, e.TrackIndex, e.loopsDone);
                    if (GetCurrent(e.TrackIndex) != e) break;
                }
            }
        }
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    public bool loop = true;
    public float timeScale = 1f;
    public Spine.AnimationState state { get; } = new Spine.AnimationState();
    public string AnimationName
    {
        get => state.GetCurrent(0)?.AnimationName;
        set { if (string.IsNullOrEmpty(value)) state.ClearTracks(); else if (value != AnimationName) state.SetAnimation(0, value, loop); }
    }
    /// <summary>
    /// Only the track clocks advance here, and no pose reaches a skeleton. Spine's
    /// SkeletonAnimation also applies the state to its skeleton each frame.
    /// </summary>
    void Update() => state.Update(Time.deltaTime * timeScale);
}
