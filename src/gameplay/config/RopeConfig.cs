using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// A rope between the two grid nodes whose reference ids are in bubbleRefs.
    /// </summary>
    [Serializable]
    public class RopeConfig
    {
        public int[] bubbleRefs = new int[2];
    }
}
