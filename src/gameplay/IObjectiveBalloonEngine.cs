/*
 * Objective balloon contract: signals when a bubble, iron bubble or sticky bubble passes a
 * balloon, and when a balloon reaches a new height. It also offers setup, a side flame effect,
 * escaping the level bottom, position queries, and a push on balloons inside a circular area.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IObjectiveBalloonEngine : IBaseEngine
    {
        Signal<BubbleData, ObjectiveBalloonData> BubblePassedBalloon { get; }
        Signal<IronBubbleData, ObjectiveBalloonData> IronBubblePassedBalloon { get; }
        Signal<StickyBubbleData, ObjectiveBalloonData> StickyBubblePassedBalloon { get; }
        Signal<ObjectiveBalloonData, float> BalloonReachedNewHeight { get; }

        void Setup(ObjectiveBalloonEngine.SetupBalloonVO balloonVo);
        void ShowSideFlameEffect(ObjectiveBalloonData balloonData);
        void EscapeLevelBottom(ObjectiveBalloonData objectiveBalloon);
        Vector3 GetBalloonPosition(ObjectiveBalloonData objectiveBalloonData);
        Vector3 GetBalloonPosition();
        void ApplyForceToObjectiveBalloonInArea(CircularAreaVO circle, Vector2 force);
    }
}
