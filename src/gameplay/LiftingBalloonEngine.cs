/*
 * Spawns lifting balloon views tied to grid nodes and pushes them upward on each physics step.
 * SetLevelHeight stores the y at which pushing stops. CreateBalloon instantiates the prefab under
 * this engine, pairs the view with its data, ties it to the node's body with a distance joint and
 * records its force. DestroyBalloon forgets the force and removes the view. FixedUpdate walks only
 * the recorded forces, so only balloons between those two calls are pushed.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates the balloons that lift grid nodes, up to the level height.
    /// </summary>
    public class LiftingBalloonEngine : BaseEngine, ILiftingBalloonEngine
    {
        public struct CreateBalloonVO
        {
            public LiftingBalloonData balloonData;
            public TransformConfig transform;
            public float force;
        }

        public LiftingBalloonBehaviour prefab;

        private float _levelHeight;
        /// <summary>
        /// Only live balloons are keys here, and the value is the upward force applied on each
        /// physics step.
        /// </summary>
        private readonly Dictionary<LiftingBalloonData, float> _forces = new Dictionary<LiftingBalloonData, float>();

        public void SetLevelHeight(float levelHeight)
        {
            _levelHeight = levelHeight;
        }

        /// <summary>
        /// The balloon floats where the config puts it, tied to its node by a string as long as
        /// the distance between them.
        /// </summary>
        public void CreateBalloon(CreateBalloonVO balloon)
        {
            LiftingBalloonBehaviour behaviour = Instantiate(prefab, transform);
            behaviour.gameObject.SetActive(true);
            behaviour.gameObject.tag = Tags.LIFTING_BALLOON;
            balloon.transform.ApplyTo(behaviour.transform);
            AttachBehaviourToData(balloon.balloonData, behaviour);

            // The joint and the force in FixedUpdate both need a Rigidbody2D, so one is added when
            // the prefab has none.
            Rigidbody2D body = behaviour.GetComponent<Rigidbody2D>();
            if (body == null)
            {
                body = behaviour.gameObject.AddComponent<Rigidbody2D>();
            }
            GridNodeBehaviour gridNode = GetBehaviourFromData(balloon.balloonData.connectedGridNode);
            DistanceJoint2D joint = behaviour.gameObject.AddComponent<DistanceJoint2D>();
            joint.connectedBody = gridNode.rigidbody2DHere;
            // The string length is the separation at creation, and maxDistanceOnly lets it go
            // slack but never stretch. For example, a balloon placed 3 units from its node keeps
            // it within 3 units.
            joint.distance = Vector2.Distance(behaviour.transform.position, gridNode.transform.position);
            joint.maxDistanceOnly = true;
            _forces[balloon.balloonData] = balloon.force;
        }

        public void DestroyBalloon(LiftingBalloonData balloon)
        {
            _forces.Remove(balloon);
            Debug.Log("Lifting balloon popped");
            DetachDataBehaviour<LiftingBalloonData, LiftingBalloonBehaviour>(balloon).DestroyGameObject();
        }

        /// <summary>
        /// Each balloon pulls up with its force until it reaches the level height.
        /// </summary>
        private void FixedUpdate()
        {
            foreach (KeyValuePair<LiftingBalloonData, float> balloon in _forces)
            {
                LiftingBalloonBehaviour behaviour = GetBehaviourFromData(balloon.Key);
                // Until SetLevelHeight is called, _levelHeight keeps its default of 0, so only
                // balloons below y = 0 are pushed.
                if (behaviour.transform.position.y < _levelHeight)
                {
                    behaviour.GetComponent<Rigidbody2D>().AddForce(Vector2.up * balloon.Value);
                }
            }
        }
    }
}
