using System;

namespace alsanor.spiritbubbles.gameplay
{
    public static class BubbleDataHelper
    {
        /// <summary>
        /// Puts a bubble that left the grid into the falling state with its full falling time.
        /// </summary>
        public static void MakeFalling(BubbleData bubble)
        {
            throw new NotImplementedException("J23");
        }
    }
}
