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

        public static bool IsIgnoredByAimingLine(string tag)
        {
            throw new NotImplementedException("J22");
        }

        public static bool IsIgnoredByFireballAimingLine(string tag)
        {
            throw new NotImplementedException("J26");
        }
    }
}
