/*
 * Serializable collectible record: id and grid cell; its gridY counts toward
 * LevelConfig.LevelHeight.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class ObjectiveCollectibleConfig
    {
        public int id;
        public int gridX;
        public int gridY;
    }
}
