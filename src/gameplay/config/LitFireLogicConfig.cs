using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class LitFireLogicConfig
    {
        public int id;
    }
}
