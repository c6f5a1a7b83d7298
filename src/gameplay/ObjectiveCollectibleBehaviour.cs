/*
 * Gives a collectible a circular collider whose radius also sets how far it scans for adjacent
 * grid nodes, so its neighbour range matches its collision size.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveCollectibleBehaviour : DataBehaviour<ObjectiveCollectibleData>, IAdjacentNodeScanner
    {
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
