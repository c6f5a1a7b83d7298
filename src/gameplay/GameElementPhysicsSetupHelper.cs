using System;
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
            throw new NotImplementedException("J25");
        }

        public static void ConfigureForGrid(StickyBubbleBehaviour stickyBubble)
        {
            throw new NotImplementedException("J25");
        }

        public static void ConfigureForDrop(StickyBubbleBehaviour stickyBubble)
        {
            throw new NotImplementedException("J25");
        }

        public static void ConfigureForFallDown(StickyBubbleBehaviour stickyBubble)
        {
            throw new NotImplementedException("J25");
        }
    }
}
