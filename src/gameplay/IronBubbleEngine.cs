/*
 * Each iron bubble is instantiated from a prefab and placed at its hex grid cell. Its iron bubble
 * data and its grid node data are both paired with behaviours on that same object. The magnet
 * engine is handed to the object as its magnet provider. Later calls change only physics settings:
 * dropping makes the body dynamic, falling through turns the collider into a trigger, and the
 * explosion reuses one shared effect.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates, drops and destroys the iron bubbles.
    /// </summary>
    public class IronBubbleEngine : BaseEngine, IIronBubbleEngine
    {
        public IronBubbleBehaviour prefab;
        public ParticleSystem explosionEffect;

        [Inject] public HexGrid _hexGrid { private get; set; }
        [Inject] public IIronMagnetEngine _ironMagnetEngine { private get; set; }

        /// <summary>
        /// The prefab carries the iron bubble, its grid node and what the magnets pull on.
        /// </summary>
        public void CreateIronBubble(IronBubbleData data, int gridX, int gridY)
        {
            GameObject ironBubble = Instantiate(prefab.gameObject, transform);
            ironBubble.SetActive(true);
            IronBubbleBehaviour behaviour = ironBubble.GetComponent<IronBubbleBehaviour>();
            AttachBehaviourToData(data, behaviour);
            AttachBehaviourToData(data.GridNodeData, ironBubble.GetComponent<GridNodeBehaviour>());
            ironBubble.transform.position = _hexGrid.ToWorldPosition(new IntVector2(gridX, gridY));
            // The spawn y recorded here is the value the culling command compares with the culling
            // top.
            data.GridNodeData.physicsCullingInfo.initialYPos = ironBubble.transform.position.y;
            ironBubble.GetComponent<IronMagnetInfluencedBehaviour>().MagnetsProvider = _ironMagnetEngine;
            GameElementPhysicsSetupHelper.ConfigureForGrid(behaviour);
        }

        public void DestroyIronBubble(IronBubbleData data)
        {
            // Both behaviours live on one object, so only the iron bubble's detach result is used
            // to destroy it.
            DetachDataBehaviour<GridNodeData, GridNodeBehaviour>(data.GridNodeData);
            DetachDataBehaviour<IronBubbleData, IronBubbleBehaviour>(data).DestroyGameObject();
        }

        /// <summary>
        /// Off the grid layer it falls, still solid, and the magnets keep pulling it.
        /// </summary>
        public void DropIronBubble(IronBubbleData data)
        {
            IronBubbleBehaviour behaviour = GetBehaviourFromData(data);
            // A non-kinematic body is moved by gravity and forces instead of staying where it is
            // placed.
            behaviour.rigidBody2D.isKinematic = false;
            behaviour.gameObject.layer = LayerMask.NameToLayer(Layers.DEFAULT);
        }

        public void MakeIronBubbleFallThrough(IronBubbleData data)
        {
            // As a trigger, the collider no longer blocks, so the bubble passes through whatever
            // it would land on.
            GetBehaviourFromData(data).circleCollider.isTrigger = true;
        }

        public void PlayIronBubbleExplosion(IronBubbleData data)
        {
            // The single effect is moved and replayed with its children, so a second explosion
            // restarts it at the new position.
            explosionEffect.transform.position = GetBehaviourFromData(data).transform.position;
            explosionEffect.Play(true);
        }
    }
}
