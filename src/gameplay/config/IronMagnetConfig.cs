/*
 * Serializable record of an iron magnet: state, strength, float radius and placement; state
 * defaults to Active and strength to Light.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class IronMagnetConfig
    {
        public IronMagnetState state;
        public IronMagnetStrength strength;
        public float radius;
        public TransformConfig transform = new TransformConfig();
    }
}
