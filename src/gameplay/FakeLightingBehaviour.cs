/*
 * Fakes lighting on a rotating object by crossfading two sprites chosen by its Z rotation. Each
 * LateUpdate maps the angle onto the sprite collection, puts the lower frame on the first renderer
 * and the next frame on the second, and sets the second renderer's alpha to the fraction between
 * them.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class FakeLightingBehaviour : MonoBehaviour
    {
        public SpriteRenderer spriteRenderer1;
        public SpriteRenderer spriteRenderer2;
        public SpriteCollection spriteCollection;

        public bool isAutoAssigningSortingLayerIndex = true;

        private Transform _transform;
        private int _framesCount;

        private void Awake()
        {
            _transform = transform;
            if (isAutoAssigningSortingLayerIndex)
            {
                SortingLayerIndexProvider.ApplyNextIndexToSpriteRenderer(spriteRenderer1);
                SortingLayerIndexProvider.ApplyNextIndexToSpriteRenderer(spriteRenderer2);
            }
        }

        void LateUpdate()
        {
            UpdateLighting();
        }

        public void UpdateLighting()
        {
            // The count is read again on every update, so a collection that changes size is
            // followed.
            _framesCount = spriteCollection.sprites.Count;
            
            float angleZ = _transform.rotation.eulerAngles.z;
            // Example with 8 frames: 112.5 degrees gives 2.5, so frames 2 and 3 are shown with
            // alpha 0.5. At 90 degrees it gives exactly 2, the alpha is 0 and only frame 2 is
            // visible.
            float zeroToFrames = (angleZ / 360f) * _framesCount;

            int indexThatSmallerOrEquals = Mathf.FloorToInt(zeroToFrames);
            
            // Near a full turn the upper index passes the last frame; with 8 frames, 350 degrees
            // gives 7.78, so frames 7 and 8 are used, and Wrap turns 8 into 0.
            int indexThatGreater = indexThatSmallerOrEquals + 1;
            float alphaBlendFraction = 1 - Mathf.Abs(indexThatGreater - zeroToFrames);
            InterpolateBetweenFrames(indexThatSmallerOrEquals, indexThatGreater, alphaBlendFraction);
        }

        private void InterpolateBetweenFrames(int frame1Index, int frame2Index, float frame2Alpha)
        {   
            Sprite sprite1 = spriteCollection.sprites[Wrap(frame1Index)];
            Sprite sprite2 = spriteCollection.sprites[Wrap(frame2Index)];

            spriteRenderer1.sprite = sprite1;
            spriteRenderer2.sprite = sprite2;
            spriteRenderer2.color = new Color(1f, 1f, 1f, frame2Alpha);
        }

        /// <summary>
        /// In C# the % operator keeps the sign of the dividend, so negative indices are shifted up:
        /// -1 with 8 frames gives -1 + 8 = 7. With an empty collection _framesCount is zero and the
        /// integer modulo throws.
        /// </summary>
        private int Wrap(int index)
        {
            if (index < 0)
            {
                return index % _framesCount + _framesCount;
            }

            return index % _framesCount;
        }
    }
}
