// Stand-in for the Spine runtime's skeleton component and its animation state: each track records the animation
// set on it; a non-looping animation ends after its duration in the skeleton data (a blank skeleton has none, so it
// ends on the next frame) and fires Complete; events listed for an animation fire when it ends.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        internal float timeLeft;

        public TrackEntry(string animationName, bool loop)
        {
            AnimationName = animationName;
            Loop = loop;
        }

        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();
        private readonly Func<string, float> _durationOf;
        private readonly Func<string, string[]> _eventsOf;

        public AnimationState(Func<string, float> durationOf, Func<string, string[]> eventsOf)
        {
            _durationOf = durationOf;
            _eventsOf = eventsOf;
        }

        public event Action<TrackEntry> Complete;
        public event Action<TrackEntry, Event> Event;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // An unknown name gets duration 0 and no events, whereas Spine's SetAnimation throws.
            TrackEntry entry = new TrackEntry(animationName, loop) { timeLeft = _durationOf(animationName) };
            _tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            _tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }

        internal void Update(float deltaTime)
        {
            foreach (KeyValuePair<int, TrackEntry> track in new List<KeyValuePair<int, TrackEntry>>(_tracks))
            {
                TrackEntry entry = track.Value;
                // Looping tracks never complete here, though Spine fires Complete at the end of
                // each loop.
                if (entry.Loop || entry.timeLeft < 0f)
                {
                    continue;
                }
                entry.timeLeft -= deltaTime;
                if (entry.timeLeft <= 0f)
                {
                    entry.timeLeft = -1f;
                    // All listed events fire together at the end, before Complete, rather than at
                    // their keyed times as in Spine.
                    foreach (string eventName in _eventsOf(entry.AnimationName))
                    {
                        Event?.Invoke(entry, new Event(new EventData(eventName)));
                    }
                    Complete?.Invoke(entry);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        [Serializable]
        public class AnimationData
        {
            public string name;
            public float duration;
            public List<string> events = new List<string>();
        }

        public List<AnimationData> animations = new List<AnimationData>();

        private AnimationState _state;

        public AnimationState AnimationState
        {
            get
            {
                if (_state == null)
                {
                    _state = new AnimationState(name => Find(name)?.duration ?? 0f,
                        name => Find(name)?.events.ToArray() ?? new string[0]);
                }
                return _state;
            }
        }

        private AnimationData Find(string animationName)
        {
            return animations.Find(a => a.name == animationName);
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
