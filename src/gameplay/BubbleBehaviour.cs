using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View and body of a grid or shot bubble. The pre-collision trigger is a larger circle on a
    /// child object, tagged BubblePreCollisionTrigger.
    /// </summary>
    public class BubbleBehaviour : DataBehaviour<BubbleData>, IAdjacentNodeScanner
    {
        public Rigidbody2D rigidbody2DHere;
        public CircleCollider2D circleCollider;
        public CircleCollider2D preCollisionTrigger;
        public BubbleAppearanceBehaviour appearance;

        public float GetAdjacentNodeScanRadius()
        {
            return GetCollisionRadius();
        }

        public float GetCollisionRadius()
        {
            return circleCollider.radius;
        }

        public float GetPreCollisionRadius()
        {
            return preCollisionTrigger.radius;
        }

        public void SetAppearanceIsCulled(bool isCulled)
        {
            appearance.SetAppearanceIsCulled(isCulled);
        }
    }
}
