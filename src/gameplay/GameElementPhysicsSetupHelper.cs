using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets a grid element's body, layer and collider for the state it is in: held in the grid,
    /// dropped from it, or falling through the level bottom.
    /// </summary>
    public static class GameElementPhysicsSetupHelper
    {
        /// <summary>
        /// A grid bubble is a dynamic body on the grid layer, held in place by its joints and
        /// hinge.
        /// </summary>
        public static void ConfigureForGrid(BubbleBehaviour bubble)
        {
            bubble.rigidbody2DHere.isKinematic = false;
            bubble.rigidbody2DHere.velocity = Vector2.zero;
            bubble.circleCollider.isTrigger = false;
            bubble.preCollisionTrigger.enabled = true;
            bubble.gameObject.layer = LayerMask.NameToLayer(Layers.GRID);
        }

        /// <summary>
        /// A falling bubble leaves the grid layer, so casts and grid scans no longer find it.
        /// </summary>
        public static void ConfigureForFall(BubbleBehaviour bubble)
        {
            bubble.rigidbody2DHere.isKinematic = false;
            bubble.preCollisionTrigger.enabled = false;
            bubble.gameObject.layer = LayerMask.NameToLayer(Layers.DEFAULT);
        }

        public static void ConfigureForGrid(IronBubbleBehaviour ironBubble)
        {
            ironBubble.rigidBody2D.isKinematic = false;
            ironBubble.rigidBody2D.velocity = Vector2.zero;
            ironBubble.circleCollider.isTrigger = false;
            ironBubble.gameObject.layer = LayerMask.NameToLayer(Layers.GRID);
        }

        public static void ConfigureForGrid(StickyBubbleBehaviour stickyBubble)
        {
            stickyBubble.rigidBody2D.isKinematic = false;
            stickyBubble.circleCollider.isTrigger = false;
            stickyBubble.SetLayer(Layers.GRID);
        }

        /// <summary>
        /// A dropped sticky bubble stays solid, so it can still stick to what it falls onto.
        /// </summary>
        public static void ConfigureForDrop(StickyBubbleBehaviour stickyBubble)
        {
            stickyBubble.rigidBody2D.isKinematic = false;
            stickyBubble.SetLayer(Layers.DEFAULT);
        }

        /// <summary>
        /// Past the level bottom it only falls: its collider no longer touches anything.
        /// </summary>
        public static void ConfigureForFallDown(StickyBubbleBehaviour stickyBubble)
        {
            stickyBubble.rigidBody2D.isKinematic = false;
            stickyBubble.circleCollider.isTrigger = true;
            stickyBubble.SetLayer(Layers.DEFAULT);
        }

    }
}
