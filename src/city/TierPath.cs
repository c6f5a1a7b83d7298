using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A tier of a level node. Tiers start at 1, so the default (empty path, tier 0) is not valid.
    /// ToString gives "001-001-001-1", the key of ContentOverridesConfig and the funnel tables;
    /// ToFormattedId the same digits without dashes, "0010010011".
    /// </summary>
    [Serializable]
    public class TierPath
    {
        public NodePath nodePath;
        public int tier;

        public TierPath()
        {
        }

        public TierPath(NodePath nodePath)
        {
            this.nodePath = nodePath;
        }

        /// <summary>
        /// level is the tier of the node.
        /// </summary>
        public TierPath(NodePath nodePath, int level)
        {
            this.nodePath = nodePath;
            tier = level;
        }

        public TierPath(int city, int branch, int level, int tier)
        {
            nodePath = new NodePath(city, branch, level);
            this.tier = tier;
        }

        public int City
        {
            get { return nodePath.city; }
        }

        public int Level
        {
            get { return nodePath.level; }
        }

        public bool IsValid()
        {
            return nodePath.IsValid() && tier > 0;
        }

        public string ToFormattedId()
        {
            return nodePath.city.ToString("D3") + nodePath.branch.ToString("D3") + nodePath.level.ToString("D3") + tier;
        }

        public void AddParametersToTrackingCall(Dictionary<string, object> data)
        {
            data[TrackingConstants.Level.CITY] = nodePath.city;
            data[TrackingConstants.Level.BRANCH] = nodePath.branch;
            data[TrackingConstants.Level.LEVEL] = nodePath.level;
            data[TrackingConstants.Level.TIER] = tier;
            data[TrackingConstants.Level.ID] = ToFormattedId();
        }

        public override string ToString()
        {
            return nodePath + "-" + tier;
        }
    }
}
