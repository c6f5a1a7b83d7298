/*
 * Serializable objective balloon record holding only its placement.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class ObjectiveBalloonConfig
    {
        public TransformConfig transform = new TransformConfig();
    }
}
