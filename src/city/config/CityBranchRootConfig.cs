using System;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A side branch starts at root, a node on another branch; level 1 of the branch follows it.
    /// </summary>
    [Serializable]
    public class CityBranchRootConfig
    {
        public int branch;
        public NodePath root;
        public string branchName;
    }
}
