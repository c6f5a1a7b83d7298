using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Effects that scroll with the level, and the conversions the flying icons need.
    /// </summary>
    public interface IScrollingOverlayEffectsEngine : IBaseEngine
    {
        Sprite GetObjectiveCollectibleSprite();
        Sprite GetGoldenHingeSprite();
        Vector2 WorldToScreenPoint(Vector2 worldPosition);
        Vector2 GetObjectiveTargetScreenPosition();
        void ReleaseHelicopter(Vector2 position);
        Coroutine PlayObjectiveCompleteAnimation();
    }
}
