/*
 * Builds the fireball's aiming line on the shared BaseAimingLineBuilder by sweeping a 0.5-unit
 * circle up to 30 units across the default, grid, bouncer and screen-top layers. A segment ends at
 * the first hit that is not a grid node, not a tag ignored for fireballs and farther than
 * IGNORE_CLOSE_HIT_DISTANCE. Spikes are added to whatever the base bounces from. Unlike the bubble
 * line, there is no color check and no second sweep.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireballAimingLineBuilder : BaseAimingLineBuilder
    {
        private const float FIREBALL_RADIUS = 0.5f;
        private readonly int _castMask;

        public FireballAimingLineBuilder() : base()
        {
            // Setup layer masks.
            var masks = new[] { Layers.DEFAULT, Layers.GRID, Layers.BOUNCERS, Layers.SCREEN_TOP };
            foreach (var mask in masks)
            {
                // Each layer name sets one bit, and the OR collects all four into the cast mask.
                _castMask |= (1 << LayerMask.NameToLayer(mask));
            }
        }

        protected override int PerformCast(RaycastHit2D[] castHits)
        {
            return Physics2D.CircleCastNonAlloc(CurrentPosition, FIREBALL_RADIUS, CurrentDirection, castHits, 30f, _castMask);
        }
        
        protected override bool ChooseFirstAppropriateHit(RaycastHit2D[] rayCastHits, int hitsNumber, out RaycastHit2D hit)
        {
            hit = new RaycastHit2D();
            var hasHit = false;
            if (hitsNumber > 0)
            {
                // Iterate all hits and return the first one that is not a grid node or ignored.
                for (var i = 0; i < hitsNumber; i++)
                {
                    var castHit = rayCastHits[i];
                    var gameObject = castHit.collider.gameObject;

                    // Skips any object carrying a GridNodeBehaviour, so grid nodes never end the
                    // fireball's line.
                    var IsSelfException = gameObject.GetComponent<GridNodeBehaviour>() != null;
                    var isIgnored = TagsHelper.IsIgnoredByFireballAimingLine(gameObject.tag);

                    if (!IsSelfException && !isIgnored && castHit.distance > IGNORE_CLOSE_HIT_DISTANCE)
                    {
                        hit = castHit;
                        hasHit = true;
                        break;
                    }
                }
            }
            
            return hasHit;
        }

        protected override bool IsBouncingFromHit(RaycastHit2D hit)
        {
            // Spike-tagged objects bounce the line in addition to whatever the base class treats
            // as bouncing.
            return base.IsBouncingFromHit(hit) || hit.collider.gameObject.CompareTag(Tags.SPIKE);
        }
    }
}
