using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Hands out sorting orders one after another, so renderers created later draw on top.
    /// GameplayRoot resets it for each level.
    /// </summary>
    public static class SortingLayerIndexProvider
    {
        private static int _nextIndex;

        public static void Reset()
        {
            _nextIndex = 0;
        }

        public static void ApplyNextIndexToSpriteRenderer(SpriteRenderer spriteRenderer)
        {
            spriteRenderer.sortingOrder = _nextIndex;
            _nextIndex++;
        }
    }
}
