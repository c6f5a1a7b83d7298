/*
 * Serializable record of a story element: id, type as a string, and placement.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class GameplayStoryElementConfig
    {
        public int id;
        public string elementType;
        public TransformConfig transform = new TransformConfig();
    }
}
