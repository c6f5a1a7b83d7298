/*
 * Objective collectible contract: creates one at a grid cell, destroys it, and reports its world
 * position and rotation by its data.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IObjectiveCollectibleEngine : IBaseEngine
    {
        void CreateCollectible(ObjectiveCollectibleData collectible, int gridX, int gridY);
        void DestroyCollectible(ObjectiveCollectibleData collectible);
        Vector2 GetWorldPosition(ObjectiveCollectibleData data);
        Quaternion GetRotation(ObjectiveCollectibleData data);
    }
}
