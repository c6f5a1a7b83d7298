/*
 * Serializable level record that carries nothing but an int id.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class BlockInputSwitchConfig
    {
        public int id;
    }
}
