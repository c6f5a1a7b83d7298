using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The sprites and screen points the flying objective icons use.
    /// </summary>
    public class ScrollingOverlayEffectsEngine : BaseEngine, IScrollingOverlayEffectsEngine
    {
        public Sprite objectiveCollectibleSprite;
        public Sprite goldenHingeSprite;
        public Transform objectiveTarget;
        public Transform releasedHelicopterPrefab;

        [Inject]
        public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

        public Sprite GetObjectiveCollectibleSprite()
        {
            return objectiveCollectibleSprite;
        }

        public Sprite GetGoldenHingeSprite()
        {
            return goldenHingeSprite;
        }

        public Vector2 WorldToScreenPoint(Vector2 worldPosition)
        {
            return _gameplayCameraEngine.GetCamera().WorldToScreenPoint(worldPosition);
        }

        public Vector2 GetObjectiveTargetScreenPosition()
        {
            return WorldToScreenPoint(objectiveTarget.position);
        }

        public void ReleaseHelicopter(Vector2 position)
        {
            Transform helicopter = Instantiate(releasedHelicopterPrefab, transform);
            helicopter.position = position;
        }
    }
}
