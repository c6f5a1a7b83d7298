using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Plays the removal animation of a level element's sprite.
    /// </summary>
    public class SpriteRemovalAnimatorBehaviour : MonoBehaviour
    {
        private const float DURATION = 0.3f;

        /// <summary>
        /// The element goes at once, so a copy of its sprite grows and fades out in its place.
        /// </summary>
        public void PlayRemovalAnimation(SpriteRenderer spriteRenderer)
        {
            GameObject copy = new GameObject(spriteRenderer.name + "Removal");
            copy.transform.SetParent(transform, false);
            copy.transform.position = spriteRenderer.transform.position;
            copy.transform.rotation = spriteRenderer.transform.rotation;
            copy.transform.localScale = spriteRenderer.transform.lossyScale;
            SpriteRenderer copyRenderer = copy.AddComponent<SpriteRenderer>();
            copyRenderer.sprite = spriteRenderer.sprite;
            copyRenderer.color = spriteRenderer.color;
            copyRenderer.DOFade(0f, DURATION);
            copy.transform.DOScale(copy.transform.localScale * 1.3f, DURATION).OnComplete(() => Destroy(copy));
        }
    }
}
