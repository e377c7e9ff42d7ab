// Stand-in for the Spine runtime's Spine.AnimationState and Spine.TrackEntry: a plain stand-in
// that draws nothing. It keeps the animation set on each track and, since the real lengths come
// with the art, gives every animation one length, DefaultAnimationDuration (1 second); a
// non-looping animation fires Complete (its entry's, then the state's) when that time has passed,
// so code waiting on it runs on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry(bool loop)
        {
            Loop = loop;
        }

        public event AnimationState.TrackEntryDelegate Complete;

        internal bool Loop { get; }
        internal float TrackTime { get; set; }
        internal bool Completed { get; set; }

        internal void OnComplete()
        {
            Complete?.Invoke(this);
        }
    }

    public class AnimationState
    {
        internal const float DefaultAnimationDuration = 1f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(loop);
            while (_tracks.Count <= trackIndex)
            {
                _tracks.Add(null);
            }
            _tracks[trackIndex] = entry;
            return entry;
        }

        internal void ClearTracks()
        {
            _tracks.Clear();
        }

        // Advances every track; a non-looping entry completes once, at the end of its length.
        internal void Update(float delta)
        {
            for (int i = 0; i < _tracks.Count; i++)
            {
                TrackEntry entry = _tracks[i];
                if (entry == null || entry.Completed)
                {
                    continue;
                }
                entry.TrackTime += delta;
                if (!entry.Loop && entry.TrackTime >= DefaultAnimationDuration)
                {
                    entry.Completed = true;
                    OnComplete(entry);
                }
            }
        }

        // The entry's own listeners run first, then the state's, as in Spine.
        private void OnComplete(TrackEntry entry)
        {
            try
            {
                entry.OnComplete();
                Complete?.Invoke(entry);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
