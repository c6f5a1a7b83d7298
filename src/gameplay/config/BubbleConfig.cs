using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// A grid bubble. colorGroupsMask has one entry per ColorGroup; the bubble's group is drawn
    /// from the level's probabilities among the groups set here.
    /// </summary>
    [Serializable]
    public class BubbleConfig
    {
        public int gridX;
        public int gridY;
        public bool[] colorGroupsMask;
        public bool isWeakConnecting;
        public HingeConfig hinge = new HingeConfig();
    }
}
