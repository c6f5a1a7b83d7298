using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class HingeAttractorSwitchConfig
    {
        public int id;
    }
}
