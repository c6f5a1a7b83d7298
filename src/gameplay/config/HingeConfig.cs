/*
 * Serializable wrapper holding one HingeType, which defaults to None.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class HingeConfig
    {
        public HingeType type;
    }
}
