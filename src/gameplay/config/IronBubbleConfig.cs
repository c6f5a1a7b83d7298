/*
 * Serializable record of an iron bubble: id, grid cell, and weak-connecting flag.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class IronBubbleConfig
    {
        public int id;
        public int gridX;
        public int gridY;
        public bool isWeakConnecting;
    }
}
