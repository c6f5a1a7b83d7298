using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class PowerUpAttractorSwitchConfig
    {
        public int id;
    }
}
