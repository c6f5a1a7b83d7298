using System;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    public static class LevelNodeNameHelper
    {
        /// <summary>
        /// The number a level node is shown with in the start-level dialog.
        /// </summary>
        public static int GetNumber(NodePath nodePath, CityConfig cityConfig)
        {
            throw new NotImplementedException("J11");
        }
    }
}
