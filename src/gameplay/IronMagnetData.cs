/*
 * Per-magnet settings kept as behaviour data for IronMagnetBehaviour: its current state, its
 * strength tier and its influence radius.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class IronMagnetData : BehaviourData<IronMagnetBehaviour>
    {
        public IronMagnetState state;
        public IronMagnetStrength strength;
        public float radius;
    }
}
