using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class GridGroupConfig
    {
        public int id;
    }
}
