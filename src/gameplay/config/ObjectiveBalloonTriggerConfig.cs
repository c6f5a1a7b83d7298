/*
 * Serializable trigger record: an id and a float height, 0 by default.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class ObjectiveBalloonTriggerConfig
    {
        public int id;
        public float height;
    }
}
