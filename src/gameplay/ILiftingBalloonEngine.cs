/*
 * Lifting balloon contract: takes the level height, creates balloons from a value object and
 * destroys them.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ILiftingBalloonEngine : IBaseEngine
    {
        void SetLevelHeight(float levelHeight);
        void CreateBalloon(LiftingBalloonEngine.CreateBalloonVO balloon);
        void DestroyBalloon(LiftingBalloonData balloon);
    }
}
