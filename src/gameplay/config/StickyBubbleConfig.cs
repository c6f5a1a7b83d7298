/*
 * Serializable sticky bubble record: id and grid cell; gridY counts toward
 * LevelConfig.LevelHeight.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class StickyBubbleConfig
    {
        public int id;
        public int gridX;
        public int gridY;
    }
}
