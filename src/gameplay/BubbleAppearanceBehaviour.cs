/*
 * Sets up the look of a bubble drawn by a two-renderer fake lighting component. The sprite set
 * comes from the bubble colour, and the component is switched off while the bubble is culled.
 * Fixed sorting orders place the bubble either as a character or as a loaded shot. A short
 * coroutine at fire time briefly lifts both sprites to the cannon layer and then puts them back.
 */
using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class BubbleAppearanceBehaviour : MonoBehaviour
    {
        public FakeLightingBehaviour fakeLightingBehaviour;
        public config.BubbleAppearanceConfig config;

        public void Setup(BubbleColor color)
        {
            // The sprite set must be assigned before UpdateLighting so that the refresh draws the
            // new colour.
            fakeLightingBehaviour.spriteCollection = config.GetCollection(color);
            fakeLightingBehaviour.UpdateLighting();
        }

        public void SetAppearanceIsCulled(bool isCulled)
        {
            // A culled bubble only stops the lighting component's updates; the renderers
            // themselves are not touched here.
            fakeLightingBehaviour.enabled = !isCulled;
        }

        public void ShotAppearanceRoutine()
        {
            StartCoroutine(LayerDuckingOnShotCoroutine());
        }

        public void SetSortingOrderForCharacter()
        {
            // Renderer 2 always sits one order above renderer 1, so the second layer draws on top
            // of the first.
            fakeLightingBehaviour.spriteRenderer1.sortingOrder = 20;
            fakeLightingBehaviour.spriteRenderer2.sortingOrder = 21;
        }

        public void SetSortingOrderForLoaded()
        {
            fakeLightingBehaviour.spriteRenderer1.sortingOrder = 90;
            fakeLightingBehaviour.spriteRenderer2.sortingOrder = 91;
        }

        /// <summary>
        /// Moves both sprites to the cannon layer at orders 40 and 41 for 0.09 seconds, then
        /// returns them to GAMEPLAY_ELEMENTS with their earlier orders. For example, a loaded
        /// bubble at 90 and 91 goes to 40 and 41 and then back to 90 and 91. The return layer is
        /// fixed rather than saved, and any order set during the wait is overwritten when the
        /// coroutine resumes.
        /// </summary>
        IEnumerator LayerDuckingOnShotCoroutine()
        {
            fakeLightingBehaviour.spriteRenderer1.sortingLayerName = SortingLayers.GAMEPLAY_CANNON;
            fakeLightingBehaviour.spriteRenderer2.sortingLayerName = SortingLayers.GAMEPLAY_CANNON;
            var sorting1Order = fakeLightingBehaviour.spriteRenderer1.sortingOrder;
            var sorting2Order = fakeLightingBehaviour.spriteRenderer2.sortingOrder;
            fakeLightingBehaviour.spriteRenderer1.sortingOrder = 40;
            fakeLightingBehaviour.spriteRenderer2.sortingOrder = 41;
            
            yield return new WaitForSeconds(0.09f);

            fakeLightingBehaviour.spriteRenderer1.sortingLayerName = SortingLayers.GAMEPLAY_ELEMENTS;
            fakeLightingBehaviour.spriteRenderer2.sortingLayerName = SortingLayers.GAMEPLAY_ELEMENTS;
            fakeLightingBehaviour.spriteRenderer1.sortingOrder = sorting1Order;
            fakeLightingBehaviour.spriteRenderer2.sortingOrder = sorting2Order;
        }
    }
}
