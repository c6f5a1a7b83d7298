// Stand-in for Unity's legacy animation and curves: clips and states are state only; curves evaluate for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        [SerializeField] private float m_Length;

        internal float length => m_Length;
    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip)
        {
            this.clip = clip;
        }

        internal AnimationClip clip { get; }
        internal float length => clip.length;
        internal float time { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }

        /// <summary>The time as a fraction of the clip's length (0 for a clip of no length).</summary>
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        /// <summary>The normalized time of the last Sample that found this state enabled.</summary>
        internal float sampledNormalizedTime { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private List<AnimationClip> m_Animations = new List<AnimationClip>();
        private readonly Dictionary<AnimationClip, AnimationState> _states = new Dictionary<AnimationClip, AnimationState>();

        public AnimationClip clip { get { return m_Animation; } set { m_Animation = value; } }

        private IEnumerable<AnimationClip> Clips => new[] { m_Animation }.Concat(m_Animations).Where(c => c != null).Distinct();

        /// <summary>The state of the clip of that name, or null when the component holds no such clip.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationClip match = Clips.FirstOrDefault(c => c.name == name);
                if (match == null)
                {
                    return null;
                }
                if (!_states.TryGetValue(match, out var state))
                {
                    state = new AnimationState(match);
                    _states[match] = state;
                }
                return state;
            }
        }

        /// <summary>Applies the enabled states at their current times.</summary>
        public void Sample()
        {
            foreach (var state in _states.Values.Where(s => s.enabled))
            {
                state.sampledNormalizedTime = state.normalizedTime;
            }
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }

    /// <summary>Hermite curve through its keys, clamped before the first and after the last.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            var sorted = keys.OrderBy(k => k.time).ToArray();
            if (time <= sorted[0].time)
            {
                return sorted[0].value;
            }
            if (time >= sorted[sorted.Length - 1].time)
            {
                return sorted[sorted.Length - 1].value;
            }
            int i = 0;
            while (sorted[i + 1].time < time)
            {
                i++;
            }
            Keyframe k0 = sorted[i];
            Keyframe k1 = sorted[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            float t = (time - k0.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
                + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
        }
    }
}
