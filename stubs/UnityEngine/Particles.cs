// Stand-in for Unity's ParticleSystem: play, stop and clear state on the simulated clock; no particles are drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Emits from Play for its duration (forever when looping); particles live startLifetime seconds after the
    /// emission ends. Systems with particles still dying keep the engine busy.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        private static readonly List<ParticleSystem> _systems = new List<ParticleSystem>();

        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Looping = true;
        [SerializeField] private float m_StartLifetime = 5f;
        /// <summary>
        /// Starts false, and only Play sets it to true, so a system here never starts by itself,
        /// unlike Unity, where Play On Awake is on by default.
        /// </summary>
        private bool _playing;
        private float _playStartedAt;
        private float _emissionEndedAt = float.NegativeInfinity;

        static ParticleSystem()
        {
            Engine.BusyChecks.Add(() => _systems.Any(s => s && s.IsDying()));
        }

        public ParticleSystem()
        {
            _systems.RemoveAll(s => !s);
            _systems.Add(this);
        }

        /// <summary>
        /// Stored only, since nothing here reads them, whereas in Unity they set the rotation and
        /// colour of newly emitted particles.
        /// </summary>
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;

        private float EmissionEnd => m_Looping ? float.PositiveInfinity : _playStartedAt + m_Duration;

        private bool Emitting => _playing && Time.time < EmissionEnd;

        private float LastEmission => _playing ? Mathf.Min(Time.time, EmissionEnd) : _emissionEndedAt;

        public bool isPlaying => _playing && (Emitting || Time.time < LastEmission + m_StartLifetime);

        public bool isStopped => !isPlaying && !IsAlive();

        public bool IsAlive()
        {
            return Emitting || Time.time < LastEmission + m_StartLifetime;
        }

        private bool IsDying()
        {
            return IsAlive() && !(Emitting && m_Looping) && gameObject.activeInHierarchy;
        }

        private IEnumerable<ParticleSystem> Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (var system in Family(withChildren))
            {
                if (!system.isPlaying)
                {
                    system._playing = true;
                    system._playStartedAt = Time.time;
                }
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (var system in Family(withChildren))
            {
                if (system._playing)
                {
                    system._emissionEndedAt = system.LastEmission;
                    system._playing = false;
                }
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            foreach (var system in Family(withChildren))
            {
                if (!system.Emitting)
                {
                    system._playing = false;
                }
                system._emissionEndedAt = float.NegativeInfinity;
            }
        }
    }
}
