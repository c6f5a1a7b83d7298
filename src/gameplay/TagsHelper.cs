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

        /// <summary>
        /// Triggers and what the grid passes through leave a hex slot free for a snapping node.
        /// </summary>
        public static bool DoesNotBlockGridNodeSnap(this string tag)
        {
            return tag == Tags.SENSOR || tag == Tags.BUBBLE_PRE_COLLISION_TRIGGER || tag == Tags.BUBBLE_SHARD || tag == Tags.LEVEL_BOTTOM
                || tag == Tags.LIFTING_BALLOON || tag == Tags.POWER_UP || tag == Tags.FIREBALL;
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

        /// <summary>
        /// The fireball also flies through lifting balloons, torches and helicopter hinges.
        /// </summary>
        public static bool IsIgnoredByFireballAimingLine(string tag)
        {
            return IsIgnoredByAimingLine(tag) || tag == Tags.LIFTING_BALLOON || tag == Tags.FLAMMABLE || tag == Tags.HELICOPTER_HINGE;
        }

    }
}
