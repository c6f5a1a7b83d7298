using System;

namespace alsanor.spiritbubbles.gameplay
{
    public static class BubbleDataHelper
    {
        /// <summary>
        /// Puts a bubble that left the grid into the falling state with its full falling time.
        /// </summary>
        public const float FALLING_TIME = 3f;

        public static void MakeFalling(BubbleData bubble)
        {
            bubble.state = BubbleState.Falling;
            bubble.fallingTimeLeft = FALLING_TIME;
        }
    }
}
