/*
 * Serializable group record: an id plus int reference lists of bubbles and collectibles, both
 * starting empty.
 */
using System.Collections.Generic;
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class GridGroupConfig
    {
        public int id;
        public List<int> bubbleRefs = new List<int>();
        public List<int> collectibleRefs = new List<int>();
    }
}
