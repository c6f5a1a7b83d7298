/*
 * Decides where a colored bubble's aiming line stops on each cast segment, for the
 * BaseAimingLineBuilder base class that calls PerformCast and ChooseFirstAppropriateHit. The main
 * sweep moves a circle of the collision radius up to 30 units against the default, grid, bouncer
 * and screen-top layers. A second sweep with the pre-collision radius looks only at grid-layer
 * objects tagged as bubbles of BubbleColor's color. Whichever qualifying hit lies earlier along
 * the path wins, so same-colored bubbles are tested with their own radius.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class BubbleAimingLineBuilder : BaseAimingLineBuilder
    {
        private readonly int _generalCastMask;
        private readonly int _sameColorCastMask;
        private readonly float _collisionRadius;
        private readonly float _preCollisionRadius;
        /// <summary>
        /// Holds up to 20 results of the same-color sweep, and the NonAlloc cast drops any hits
        /// beyond that. The buffer is reused on every call, so no array is allocated per segment.
        /// </summary>
        private readonly RaycastHit2D[] _sameColorCastHits = new RaycastHit2D[20];

        /// <summary>
        /// Only this class can read it, so the shot bubble's color must be set before casting. Both
        /// the trigger filter and the same-color search compare against it.
        /// </summary>
        public BubbleColor BubbleColor { set; private get; }

        public BubbleAimingLineBuilder(float collisionRadius, float preCollisionRadius) : base()
        {
            _collisionRadius = collisionRadius;
            _preCollisionRadius = preCollisionRadius;

            // Setup layer masks.
            var masks = new[] {Layers.DEFAULT, Layers.GRID, Layers.BOUNCERS, Layers.SCREEN_TOP};
            foreach (var mask in masks)
            {
                // Each layer name sets one bit of the mask, so layer index 8 sets 1 << 8, and the
                // OR collects all four layers.
                _generalCastMask |= (1 << LayerMask.NameToLayer(mask));
            }
            
            var sameColorMasks = new[] {Layers.GRID};
            foreach (var sameColorMask in sameColorMasks)
            {
                _sameColorCastMask |= (1 << LayerMask.NameToLayer(sameColorMask));
            }
        }

        protected override int PerformCast(RaycastHit2D[] castHits)
        {
            return Physics2D.CircleCastNonAlloc(CurrentPosition, _collisionRadius, CurrentDirection, castHits, 30f, _generalCastMask);
        }

        protected override bool ChooseFirstAppropriateHit(RaycastHit2D[] rayCastHits, int hitsNumber, out RaycastHit2D hit)
        {
            // Uses the same origin, direction and 30-unit length as the main cast, so fractions
            // from the two sweeps measure the same path and can be compared below.
            var sameColorHitsNumber = Physics2D.CircleCastNonAlloc(CurrentPosition, _preCollisionRadius, CurrentDirection, _sameColorCastHits, 30f, _sameColorCastMask);
            RaycastHit2D sameColorHit;
            bool foundSameColorHit = ChooseFirstAppropriateSameColorHit(_sameColorCastHits, sameColorHitsNumber, this.BubbleColor, out sameColorHit);

            hit = new RaycastHit2D();
            var hasHit = false;
            if (hitsNumber > 0)
            {
                // Iterate all hits and return the first one that is not ignored or a pre-collision trigger of another color.
                for (var i = 0; i < hitsNumber; i++)
                {
                    var castHit = rayCastHits[i];
                    var gameObject = castHit.collider.gameObject;

                    // Skips only pre-collision triggers of a different color, so a trigger of the
                    // shot's own color can stop the line. The trigger's parent must carry a
                    // BubbleBehaviour.
                    var isPreCollisionTrigger = gameObject.CompareTag(Tags.BUBBLE_PRE_COLLISION_TRIGGER) && 
                        gameObject.transform.parent.GetComponent<BubbleBehaviour>().data.color != this.BubbleColor;
                    var isIgnored = TagsHelper.IsIgnoredByAimingLine(gameObject.tag);

                    // Skips hits no further than IGNORE_CLOSE_HIT_DISTANCE; the same-color sweep
                    // has no such distance check.
                    if (!isPreCollisionTrigger && !isIgnored && castHit.distance > IGNORE_CLOSE_HIT_DISTANCE)
                    {
                        hit = castHit;
                        hasHit = true;
                        break;
                    }
                }
            }

            if (foundSameColorHit)
            {
                // Fraction is the hit distance over the 30-unit length. A general hit at 0.4 with
                // a same-color hit at 0.3 (9 units) picks the same-colored bubble, while a
                // same-color hit at 0.5 keeps the general hit.
                if (!hasHit || hit.fraction > sameColorHit.fraction)
                {
                    hit = sameColorHit;
                    hasHit = true;
                }
            }
            
            return hasHit;
        }

        private static bool ChooseFirstAppropriateSameColorHit(RaycastHit2D[] rayCastHits, int hitsNumber, BubbleColor color, out RaycastHit2D hit)
        {
            hit = new RaycastHit2D();
            var hasHit = false;
            
            if (hitsNumber > 0)
            {
                for (var i = 0; i < hitsNumber; i++)
                {
                    var castHit = rayCastHits[i];
                    var gameObject = castHit.collider.gameObject;

                    // Checks the collider's own object, not its parent, accepts only bubble-tagged
                    // objects and returns the first match in result order.
                    var isSameColorTrigger = gameObject.CompareTag(Tags.BUBBLE) && 
                        gameObject.GetComponent<BubbleBehaviour>().data.color == color;

                    if (isSameColorTrigger)
                    {
                        hit = castHit;
                        hasHit = true;
                        break;
                    }
                }
            }
            
            return hasHit;
        }
    }
}
