using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ILevelScrollEngine : IBaseEngine
    {
        /// <summary>
        /// How far the camera may still move up from where it is.
        /// </summary>
        float DistanceAllowedToMove { get; }

        void Setup(float levelHeight, ObjectiveType objectiveType);
        float GetCurrentScreenTopY();

        /// <summary>
        /// The screen top may not scroll above this y.
        /// </summary>
        void SetScrollBlockingY(float y);
    }
}
