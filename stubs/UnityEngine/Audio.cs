// Stand-in for Unity audio: sources, clips and the mixer keep state on the simulated clock; no sound is played.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>A clip's length is its state (0 for blank art).</summary>
    public sealed class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        internal float length => m_Length;
    }

    /// <summary>Playing from Play until the clip's length (at its pitch) has passed on the unscaled clock, unless it loops.</summary>
    public sealed class AudioSource : Behaviour
    {
        private float _playStartedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get
            {
                if (_playStartedAt < 0f || clip == null || !isActiveAndEnabled)
                {
                    return false;
                }
                if (loop)
                {
                    return true;
                }
                float speed = Mathf.Abs(pitch);
                return speed > 0f && Time.unscaledTime - _playStartedAt < clip.length / speed;
            }
        }

        public void Play()
        {
            _playStartedAt = Time.unscaledTime;
        }

        public void Stop()
        {
            _playStartedAt = -1f;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    /// <summary>The mixer's groups and the exposed parameters set on it.</summary>
    public class AudioMixer : Object
    {
        [SerializeField] private List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
        private readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        /// <summary>"/" (or "") matches every group; any other path the groups named by it or below it.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            string path = (subPath ?? string.Empty).Trim('/');
            return m_Groups.Where(g => g != null && (path.Length == 0 || g.name == path || g.name.StartsWith(path + "/"))).ToArray();
        }

        public bool SetFloat(string name, float value)
        {
            _parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return _parameters.TryGetValue(name, out value);
        }

        public bool ClearFloat(string name)
        {
            return _parameters.Remove(name);
        }
    }
}
