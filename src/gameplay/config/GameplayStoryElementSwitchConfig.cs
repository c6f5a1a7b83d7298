/*
 * Serializable record linking a switch id to the id of a story element.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class GameplayStoryElementSwitchConfig
    {
        public int id;
        public int storyElementId;
    }
}
