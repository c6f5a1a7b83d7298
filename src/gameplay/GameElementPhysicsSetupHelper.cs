using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets a grid element's body, layer and collider for the state it is in: held in the grid,
    /// dropped from it, or falling through the level bottom.
    /// </summary>
    public static class GameElementPhysicsSetupHelper
    {
        public static void ConfigureForGrid(BubbleBehaviour bubble)
        {
            throw new NotImplementedException("J23");
        }

        public static void ConfigureForGrid(IronBubbleBehaviour ironBubble)
        {
            throw new NotImplementedException("J25");
        }

        public static void ConfigureForGrid(StickyBubbleBehaviour stickyBubble)
        {
            throw new NotImplementedException("J25");
        }

        public static void ConfigureForDrop(StickyBubbleBehaviour stickyBubble)
        {
            throw new NotImplementedException("J25");
        }

        public static void ConfigureForFallDown(StickyBubbleBehaviour stickyBubble)
        {
            throw new NotImplementedException("J25");
        }
    }
}
