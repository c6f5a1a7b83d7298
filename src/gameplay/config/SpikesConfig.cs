/*
 * Serializable spikes record holding only its placement.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class SpikesConfig
    {
        public TransformConfig transform = new TransformConfig();
    }
}
