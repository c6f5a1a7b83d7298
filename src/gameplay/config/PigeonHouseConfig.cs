using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// bubbles holds the grid bubble index of each PigeonHouseBubblePosition, or -1 where the house
    /// has no support.
    /// </summary>
    [Serializable]
    public class PigeonHouseConfig
    {
        public int gridX;
        public int gridY;
        public float cameraScrollOffset;
        public int[] bubbles = { -1, -1, -1, -1, -1 };
    }
}
