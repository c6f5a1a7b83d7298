/*
 * Creates and destroys the scene objects for bouncers, string-bouncer pins and the links between
 * pins. Each view is attached to its data object through the base engine, so later calls find the
 * view from data alone. Reactive bouncers get a reference back to this engine and start in a
 * culled list. They leave it when a culling check finds their y minus collider radius at or below
 * the threshold, or when they are destroyed. Destroying detaches the view, plays a removal
 * animation on its sprite and destroys the GameObject. The radius, pulse and culling queries throw
 * for data that isn't a reactive bouncer.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;


namespace alsanor.spiritbubbles.gameplay
{
    public class BouncersEngine : BaseEngine, IBouncersEngine
    {
        #region nodes

        public BouncersPrefabs prefabs;
        public SpriteRemovalAnimatorBehaviour spriteRemovalAnimator;
        /// <summary>
        /// Reactive bouncers that still count as culled. Only CreateBouncer adds to it; a culling
        /// check or destruction removes a bouncer, and it is never added back.
        /// </summary>
        private List<ReactiveBouncerBehaviour> _culledReactiveBouncers = new List<ReactiveBouncerBehaviour>();

        #endregion

        #region signals

        public Signal<BouncerData> OnReactiveBouncerActivate { get; private set; }
        #endregion

        public BouncersEngine()
        {
            OnReactiveBouncerActivate = new Signal<BouncerData>();
        }

        public struct CreateBouncerVO
        {
            /// <summary>
            /// Pairs a bouncer's config with the data object its new view will be attached to.
            /// </summary>
            public BouncerConfig config;
            public BouncerData data;

            public CreateBouncerVO(BouncerConfig config, BouncerData data)
            {
                this.config = config;
                this.data = data;
            }
        }

        public struct CreateStringBouncerVO
        {
            public StringBouncerConfig config;
            public StringBouncerData data;

            public CreateStringBouncerVO(StringBouncerConfig config, StringBouncerData data)
            {
                this.config = config;
                this.data = data;
            }
        }

        public void CreateBouncer(CreateBouncerVO bouncer)
        {
            var bouncerBehaviour = prefabs.Instantiate(bouncer.config.type);
            bouncerBehaviour.transform.SetParent(transform);

            // Type and id are concatenated, e.g. type Reactive with id 7 gives BouncerReactive7.
            bouncerBehaviour.name = "Bouncer" + bouncer.config.type + bouncer.config.id;
            bouncer.config.transform.ApplyTo(bouncerBehaviour.transform);

            var dataBehaviour = bouncerBehaviour.GetComponent<BouncerBehaviour>();

            AttachBehaviourToData(bouncer.data, dataBehaviour);

            // The Reactive prefab must carry a ReactiveBouncerBehaviour, otherwise the as cast
            // yields null. New reactive bouncers begin in the culled list.
            if (bouncer.config.type == BouncerConfig.Type.Reactive)
            {
                var reactiveBouncer = dataBehaviour as ReactiveBouncerBehaviour;
                reactiveBouncer.SetBouncersEngine(this);
                _culledReactiveBouncers.Add(reactiveBouncer);
            }
        }

        public void CreateStringBouncer(CreateStringBouncerVO bouncer)
        {
            var bouncerBehaviour = prefabs.InstantiateStringBouncerPin();
            bouncerBehaviour.name = "StringBouncer" + bouncer.config.id;
            bouncerBehaviour.transform.SetParent(transform);
            bouncer.config.transform.ApplyTo(bouncerBehaviour.transform);
            AttachBehaviourToData(bouncer.data, bouncerBehaviour);
        }

        public void CreateStringBouncerConnection(StringBouncerConnectionData connection)
        {
            var behaviour = prefabs.InstantiateStringBouncerConnection();
            AttachBehaviourToData(connection, behaviour);
            // Both pins must already have views attached, since the link looks them up from node1
            // and node2.
            behaviour.Connect(GetBehaviourFromData<StringBouncerBehaviour>(connection.node1), GetBehaviourFromData<StringBouncerBehaviour>(connection.node2));
        }

        public void DestroyBouncer(BouncerData bouncerData)
        {
            // Detaches first so the data no longer maps to this view, then starts the removal
            // animation on its sprite before the GameObject is destroyed.
            var bouncerBehaviour = DetachDataBehaviour<BouncerData, BouncerBehaviour>(bouncerData);
            spriteRemovalAnimator.PlayRemovalAnimation(bouncerBehaviour.spriteRenderer);

            if (bouncerBehaviour is ReactiveBouncerBehaviour)
            {
                var reactiveBouncer = bouncerBehaviour as ReactiveBouncerBehaviour;
                // Removing a bouncer that already left the list does nothing.
                _culledReactiveBouncers.Remove(reactiveBouncer);
            }

            bouncerBehaviour.DestroyGameObject();
        }

        public void DestroyStringBouncer(StringBouncerData stringBouncerData)
        {
            var bouncerBehaviour = DetachDataBehaviour<StringBouncerData, StringBouncerBehaviour>(stringBouncerData);
            spriteRemovalAnimator.PlayRemovalAnimation(bouncerBehaviour.spriteRenderer);
            bouncerBehaviour.DestroyGameObject();
        }


        public void DestroyStringBouncerConnection(StringBouncerConnectionData stringBouncerConnectionData)
        {
            var bouncerBehaviour = DetachDataBehaviour<StringBouncerConnectionData, StringBouncerConnectionBehaviour>(stringBouncerConnectionData);
            spriteRemovalAnimator.PlayRemovalAnimation(bouncerBehaviour.spriteRenderer);
            bouncerBehaviour.DestroyGameObject();
        }


        public Vector3 GetBouncerPosition(BouncerData bouncerData)
        {
            var bouncerBehaviour = GetBehaviourFromData<BouncerBehaviour>(bouncerData);
            return bouncerBehaviour.transform.position;
        }


        public float GetRadiusOfReactiveBouncer(BouncerData bouncerData)
        {
            var bouncerBehaviour = GetBehaviourFromData<BouncerBehaviour>(bouncerData);
            var reactiveBouncerBehaviour = bouncerBehaviour as ReactiveBouncerBehaviour;
            // Unity's object test fails both for null from the as cast and for a destroyed
            // component.
            if (reactiveBouncerBehaviour)
            {
                return reactiveBouncerBehaviour.circleCollider.radius;
            }
            throw new UnityException("Passed in a bouncer data which didn't belong to a reactive bouncer");
        }

        public void StartReactiveBouncerPulseAnimation(BouncerData bouncerData)
        {
            var bouncerBehaviour = GetBehaviourFromData<BouncerBehaviour>(bouncerData);
            var reactiveBouncerBehaviour = bouncerBehaviour as ReactiveBouncerBehaviour;
            if (reactiveBouncerBehaviour)
            {
                reactiveBouncerBehaviour.StartPulseAnimation();
            }
            else
            {
                throw new UnityException("Passed in a bouncer data which didn't belong to a reactive bouncer");
            }
        }


        public bool IsReactiveBouncerCulled(BouncerData bouncerData, float cullingYThreshold)
        {
            var bouncerBehaviour = GetBehaviourFromData<BouncerBehaviour>(bouncerData);
            var reactiveBouncerBehaviour = (bouncerBehaviour as ReactiveBouncerBehaviour);
            if (reactiveBouncerBehaviour)
            {
                // Only bouncers still in the list are re-tested; once removed, the method returns
                // false for good. Example: y 12 with radius 1 against threshold 11 gives 11 <= 11,
                // so the bouncer is removed and reported as not culled.
                if (_culledReactiveBouncers.Contains(reactiveBouncerBehaviour))
                {
                    UpdateCulledReactiveBouncerList(reactiveBouncerBehaviour, cullingYThreshold);
                }
                return _culledReactiveBouncers.Contains(reactiveBouncerBehaviour);
            }
            throw new UnityException("Passed in a bouncer data which didn't belong to a reactive bouncer");
        }

        private void UpdateCulledReactiveBouncerList(ReactiveBouncerBehaviour reactiveBouncer, float cullingYThreshold)
        {
            var topBoundOfReactiveBouncer = reactiveBouncer.transform.position.y - reactiveBouncer.circleCollider.radius;
            if (topBoundOfReactiveBouncer <= cullingYThreshold)
            {
                _culledReactiveBouncers.Remove(reactiveBouncer);
            }
        }
    }
}
