using System;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Address of a node on the city map. Numbers start at 1, so the default (0, 0, 0) is not a
    /// valid path. ToString gives the three-digit form "001-001-001", also used as a key in saves
    /// and configs.
    /// </summary>
    [Serializable]
    public struct NodePath : IEquatable<NodePath>
    {
        public int city;
        public int branch;
        public int level;

        public NodePath(int city, int branch, int level)
        {
            this.city = city;
            this.branch = branch;
            this.level = level;
        }

        public bool IsValid()
        {
            return city > 0 && branch > 0 && level > 0;
        }

        public bool IsOnTheMainBranch()
        {
            return branch == 1;
        }

        /// <summary>
        /// City and level packed as digits, without the branch: city 1, level 10 gives 1010.
        /// </summary>
        public int ToCityAndLevel()
        {
            return city * 1000 + level;
        }

        public override string ToString()
        {
            return city.ToString("D3") + "-" + branch.ToString("D3") + "-" + level.ToString("D3");
        }

        public bool Equals(NodePath other)
        {
            return city == other.city && branch == other.branch && level == other.level;
        }

        public override bool Equals(object obj)
        {
            return obj is NodePath && Equals((NodePath)obj);
        }

        public override int GetHashCode()
        {
            return (city * 1000 + branch) * 1000 + level;
        }

        public static bool operator ==(NodePath a, NodePath b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(NodePath a, NodePath b)
        {
            return !a.Equals(b);
        }
    }
}
