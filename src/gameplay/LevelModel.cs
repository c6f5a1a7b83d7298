using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Everything the running level is made of. BuildLevelCommand fills it; the nodes leave
    /// gridNodeList when they are removed or collected.
    /// </summary>
    public class LevelModel
    {
        public GameplayStartParameters gameplayParameters;
        public LevelFeatureOverrideList levelFeatureOverrides;
        public DateTime timeStarted;
        public float levelHeight;
        public List<GridNodeData> gridNodeList = new List<GridNodeData>();
        public List<RopeData> ropeList = new List<RopeData>();
        public List<HingeData> hingeDataList = new List<HingeData>();
        public List<PowerUpData> powerUpDataList = new List<PowerUpData>();
    }
}
