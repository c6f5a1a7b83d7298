using System;

namespace alsanor.spiritbubbles.gameplay
{
    public static class TagsHelper
    {
        /// <summary>
        /// Tags of the objects that are grid nodes; each carries a GridNodeBehaviour.
        /// </summary>
        public static bool IsConnectableToGrid(this string tag)
        {
            return tag == Tags.BUBBLE || tag == Tags.IRON_BUBBLE || tag == Tags.STICKY_BUBBLE || tag == Tags.OBJECTIVE_COLLECTIBLE;
        }

        public static bool DoesNotBlockGridNodeSnap(this string tag)
        {
            throw new NotImplementedException("J25");
        }

        public static bool IsDestroyedByTurbineFlame(string tag)
        {
            return IsConnectableToGrid(tag);
        }

        /// <summary>
        /// Sensors and what the shot passes through don't stop the aiming line.
        /// </summary>
        public static bool IsIgnoredByAimingLine(string tag)
        {
            return tag == Tags.SENSOR || tag == Tags.LEVEL_BOTTOM || tag == Tags.BUBBLE_SHARD || tag == Tags.CAULDRON;
        }

        public static bool IsIgnoredByFireballAimingLine(string tag)
        {
            throw new NotImplementedException("J26");
        }
    }
}
