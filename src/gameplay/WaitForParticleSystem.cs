using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Waits until the particle system has no live particles left.
    /// </summary>
    public class WaitForParticleSystem : CustomYieldInstruction
    {
        private readonly ParticleSystem _particleSystem;

        public WaitForParticleSystem(ParticleSystem particleSystem)
        {
            _particleSystem = particleSystem;
        }

        public override bool keepWaiting
        {
            get { return _particleSystem.IsAlive(); }
        }
    }
}
