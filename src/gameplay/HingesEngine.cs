/*
 * Spawns a hinge view from the prefab that matches the hinge type, at its bubble's position, then
 * attaches it to the hinge data and connects it to the bubble. Destroy reverses this. Helicopter
 * hinges are also kept in a list, so a level height set before or after they are created reaches
 * all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Puts a hinge on its bubble, holding the bubble in place, and takes it off again.
    /// </summary>
    public class HingesEngine : BaseEngine, IHingesEngine
    {
        public HingeBehaviour hingePrefab;
        public HingeBehaviour goldenHingePrefab;
        public HelicopterHingeBehaviour helicopterHingePrefab;
        public HelicopterHingeBehaviour goldenHelicopterHingePrefab;
        public Transform hingesContainer;

        private float _levelHeight;
        /// <summary>
        /// Holds only the helicopter hinges currently alive; SetLevelHeight walks this list.
        /// </summary>
        private readonly List<HelicopterHingeBehaviour> _helicopterHinges = new List<HelicopterHingeBehaviour>();

        public void SetLevelHeight(float levelHeight)
        {
            // Stored so that helicopter hinges created later get the same height.
            _levelHeight = levelHeight;
            foreach (HelicopterHingeBehaviour helicopterHinge in _helicopterHinges)
            {
                helicopterHinge.SetLevelHeight(levelHeight);
            }
        }

        public void Create(HingeData hinge)
        {
            // The bubble's view must already exist, because the hinge is placed at its position.
            BubbleBehaviour bubble = GetBehaviourFromData<BubbleBehaviour>(hinge.connectedBubble);
            BaseHingeBehaviour behaviour = Instantiate(PrefabFor(hinge.hingeType), hingesContainer);
            behaviour.transform.position = bubble.transform.position;
            HelicopterHingeBehaviour helicopterHinge = behaviour as HelicopterHingeBehaviour;
            if (helicopterHinge != null)
            {
                helicopterHinge.SetLevelHeight(_levelHeight);
                _helicopterHinges.Add(helicopterHinge);
            }
            AttachBehaviourToData(hinge, behaviour);
            behaviour.ConnectBubble(bubble);
        }

        public void Destroy(HingeData hinge)
        {
            BaseHingeBehaviour behaviour = DetachDataBehaviour<HingeData, BaseHingeBehaviour>(hinge);
            behaviour.Disconnect();
            // For a non-helicopter hinge the cast yields null, and removing null from this list
            // does nothing.
            _helicopterHinges.Remove(behaviour as HelicopterHingeBehaviour);
            // Off at once, so a disconnected hinge runs no physics step before it is gone.
            behaviour.gameObject.SetActive(false);
            // This resolves to Unity's Object.Destroy on the game object, not to this engine's
            // Destroy(HingeData) overload.
            Destroy(behaviour.gameObject);
        }

        public Vector2 GetHingePosition(HingeData hinge)
        {
            // Returns the view's world position with z dropped.
            return GetBehaviourFromData<BaseHingeBehaviour>(hinge).transform.position;
        }

        private BaseHingeBehaviour PrefabFor(HingeType hingeType)
        {
            switch (hingeType)
            {
                case HingeType.Golden:
                    return goldenHingePrefab;
                case HingeType.Helicopter:
                    return helicopterHingePrefab;
                case HingeType.GoldenHelicopter:
                    return goldenHelicopterHingePrefab;
                // Any other type, plain hinges included, uses the basic prefab.
                default:
                    return hingePrefab;
            }
        }
    }
}
