/*
 * Iron bubble view holding its body and circle collider; its adjacent-node scan radius is simply
 * the collider radius.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class IronBubbleBehaviour : DataBehaviour<IronBubbleData>, IAdjacentNodeScanner
    {
        public Rigidbody2D rigidBody2D;
        public CircleCollider2D circleCollider;

        public float GetAdjacentNodeScanRadius()
        {
            return GetCollisionRadius();
        }

        public float GetCollisionRadius()
        {
            return circleCollider.radius;
        }
    }
}
