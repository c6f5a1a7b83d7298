using System;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates the balloons that lift grid nodes, up to the level height.
    /// </summary>
    public class LiftingBalloonEngine : BaseEngine, ILiftingBalloonEngine
    {
        public struct CreateBalloonVO
        {
            public LiftingBalloonData balloonData;
            public TransformConfig transform;
            public float force;
        }

        public void SetLevelHeight(float levelHeight)
        {
            throw new NotImplementedException("J25");
        }

        public void CreateBalloon(CreateBalloonVO balloon)
        {
            throw new NotImplementedException("J25");
        }
    }
}
