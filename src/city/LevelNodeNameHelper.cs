using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    public static class LevelNodeNameHelper
    {
        /// <summary>
        /// The number a level node is shown with in the start-level dialog: its place among the
        /// city's level nodes, counted from 1 in config order.
        /// </summary>
        public static int GetNumber(NodePath nodePath, CityConfig cityConfig)
        {
            return cityConfig.levelNodes.FindIndex(levelNode => levelNode.path == nodePath) + 1;
        }
    }
}
