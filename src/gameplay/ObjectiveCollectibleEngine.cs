/*
 * Creates and destroys collectible game objects and reads their world position and rotation
 * through the data-to-behaviour link.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveCollectibleEngine : BaseEngine, IObjectiveCollectibleEngine
    {
        public ObjectiveCollectibleBehaviour collectiblePrefab;

        public HexGrid hexGrid;

        public void CreateCollectible(ObjectiveCollectibleData collectible, int gridX, int gridY)
        {
            var collectibleGO = Instantiate(collectiblePrefab);

            var collectibleBehaviour = collectibleGO.GetComponent<ObjectiveCollectibleBehaviour>();
            // The prefab must carry both a collectible behaviour and a GridNodeBehaviour; these
            // are attached to the collectible and to its grid node respectively.
            var nodeBehaviour = collectibleGO.GetComponent<GridNodeBehaviour>();

            AttachBehaviourToData(collectible, collectibleBehaviour);
            AttachBehaviourToData(collectible.GridNodeData, nodeBehaviour);

            collectibleGO.transform.SetParent(transform);
            collectibleGO.transform.position = hexGrid.ToWorldPosition(new IntVector2(gridX, gridY));
            // Read after the hex-grid position is set, so the physics culling start height is the
            // collectible's real world y.
            collectible.GridNodeData.physicsCullingInfo.initialYPos = collectibleGO.transform.position.y;
        }


        public void DestroyCollectible(ObjectiveCollectibleData collectible)
        {
            // The grid node behaviour is detached first, then the collectible behaviour, whose
            // game object is destroyed; call this after the position and rotation are no longer
            // needed.
            DetachDataBehaviour<GridNodeData, GridNodeBehaviour>(collectible.GridNodeData);
            DetachDataBehaviour<ObjectiveCollectibleData, ObjectiveCollectibleBehaviour>(collectible)
                .DestroyGameObject();
        }


        public Vector2 GetWorldPosition(ObjectiveCollectibleData data)
        {
            return GetBehaviourFromData<ObjectiveCollectibleBehaviour>(data).transform.position;
        }

        public Quaternion GetRotation(ObjectiveCollectibleData data)
        {
            return GetBehaviourFromData<ObjectiveCollectibleBehaviour>(data).transform.rotation;
        }
    }
}
