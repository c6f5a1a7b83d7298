/*
 * Builds bare GameObject versions of the level-element prefabs and hands each one to the gameplay
 * engine on the scene root that spawns it. GameplayScene.Setup calls Setup with its inactive
 * prefabs holder, so every template made here stays inactive in the hierarchy. Element makes the
 * tagged, layered object that carries the behaviour. Bouncer, Child and Circle then add the
 * colliders, sprite renderers and named child objects that the behaviour's fields point at. The
 * fireball is the exception: the engine's existing pool prefab is rebuilt in place instead of
 * being created anew.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

namespace Host
{
    /// <summary>
    /// The level elements' prefabs as the game's code uses them: the behaviour, its body and its collider on one
    /// tagged object (the blank scene puts each field on a child of its own).
    /// </summary>
    public static class ElementPrefabs
    {
        /// <summary>
        /// Radius that Circle gives each collider it adds. The round and reactive bouncers
        /// overwrite it with 0.4. The iron, sticky, lifting-balloon and fireball colliders keep it,
        /// matching GameplayScene's bubble radius.
        /// </summary>
        private const float BubbleRadius = 0.51f;

        public static void Setup(GameplayContextBootstrap root, Transform holder)
        {
            // The bouncer prefabs are assigned to fields of this container object on the bouncers
            // engine, not to the engine itself.
            var bouncers = root.bouncersEngine.prefabs;
            // A non-zero size makes Bouncer add a BoxCollider2D of that size. Here that is 1.6 by
            // 0.4; the triangle below also gets a 0.8 square box.
            bouncers.rectBouncerPrefab = Bouncer<BouncerBehaviour>(holder, "rectBouncer", new Vector2(1.6f, 0.4f));
            bouncers.squareBouncerPrefab = Bouncer<BouncerBehaviour>(holder, "squareBouncer", new Vector2(0.8f, 0.8f));
            bouncers.triangleBouncerPrefab = Bouncer<BouncerBehaviour>(holder, "triangleBouncer", new Vector2(0.8f, 0.8f));
            // Vector2.zero is the value that switches Bouncer to a 0.4-radius circle collider
            // instead of a box.
            bouncers.roundBouncerPrefab = Bouncer<BouncerBehaviour>(holder, "roundBouncer", Vector2.zero);
            var reactive = Bouncer<ReactiveBouncerBehaviour>(holder, "reactiveBouncer", Vector2.zero);
            // Bouncer returns only the behaviour, so the circle collider it added is looked up
            // again on the same object.
            reactive.circleCollider = reactive.GetComponent<CircleCollider2D>();
            reactive.pulseWaveRenderer = Child<SpriteRenderer>(reactive.transform, "pulseWave");
            // The pulse wave starts hidden; only its renderer's object is switched off.
            reactive.pulseWaveRenderer.gameObject.SetActive(false);
            reactive.sleepingParticleSystem = Child<ParticleSystem>(reactive.transform, "sleepingParticles");
            bouncers.reactiveBouncerPrefab = reactive;
            // The pin is built with Element rather than Bouncer, so it gets its own 0.2 circle and
            // a sprite renderer added by hand.
            var pin = Element<StringBouncerBehaviour>(holder, "stringBouncerPin", Tags.BOUNCER, Layers.BOUNCERS);
            pin.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
            pin.spriteRenderer = pin.gameObject.AddComponent<SpriteRenderer>();
            bouncers.stringBouncerPinPrefab = pin;
            var connection = Element<StringBouncerConnectionBehaviour>(holder, "stringBouncerConnection", Tags.BOUNCER, Layers.BOUNCERS);
            connection.boxCollider = connection.gameObject.AddComponent<BoxCollider2D>();
            connection.boxCollider.size = new Vector2(0.1f, 1f);
            // With size 1 and offset 0.5 the box spans local y 0 to 1, so it starts at the
            // object's pivot and runs along its up axis.
            connection.boxCollider.offset = new Vector2(0f, 0.5f);
            connection.spriteRenderer = connection.gameObject.AddComponent<SpriteRenderer>();
            bouncers.stringBouncerConnectionPrefab = connection;

            var spikes = Element<SpikesBehaviour>(holder, "spikes", Tags.SPIKE, Layers.DEFAULT);
            spikes.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2f, 0.5f);
            root.spikesEngine.prefab = spikes;

            // Iron bubbles sit on the grid layer like ordinary bubbles and get the same
            // bubble-radius circle.
            var iron = Element<IronBubbleBehaviour>(holder, "ironBubble", Tags.IRON_BUBBLE, Layers.GRID);
            iron.rigidBody2D = iron.gameObject.AddComponent<Rigidbody2D>();
            iron.circleCollider = Circle(iron.gameObject);
            // The grid node drives the same Rigidbody2D that the iron bubble holds, so both see
            // one body.
            iron.gameObject.AddComponent<GridNodeBehaviour>().rigidbody2DHere = iron.rigidBody2D;
            var influenced = iron.gameObject.AddComponent<IronMagnetInfluencedBehaviour>();
            influenced.rigidBody2D = iron.rigidBody2D;
            // Both keyframes have zero tangents, so the influence eases from 1 at time 0 down to 0
            // at time 1.
            influenced.effectCurve = new AnimationCurve { keys = new[] { new Keyframe { time = 0f, value = 1f }, new Keyframe { time = 1f, value = 0f } } };
            influenced.lightningEffect = Child<IronMagnetLightningEffectRenderer>(iron.transform, "lightningEffect");
            // The mesh renderer and filter go on the lightning child's own object, next to its
            // effect component.
            influenced.lightningEffect.meshRenderer = influenced.lightningEffect.gameObject.AddComponent<MeshRenderer>();
            influenced.lightningEffect.meshFilter = influenced.lightningEffect.gameObject.AddComponent<MeshFilter>();
            influenced.particles = Child<ParticleSystem>(iron.transform, "particles");
            root.ironBubbleEngine.prefab = iron;
            // The magnet is given no collider or body here, only its behaviour on a tagged object.
            root.ironMagnetEngine.prefab = Element<IronMagnetBehaviour>(holder, "ironMagnet", Tags.IRON_MAGNET, Layers.DEFAULT);

            var sticky = Element<StickyBubbleBehaviour>(holder, "stickyBubble", Tags.STICKY_BUBBLE, Layers.GRID);
            sticky.rigidBody2D = sticky.gameObject.AddComponent<Rigidbody2D>();
            sticky.circleCollider = Circle(sticky.gameObject);
            // Same sharing as the iron bubble: the grid node and the sticky bubble use one body.
            sticky.gameObject.AddComponent<GridNodeBehaviour>().rigidbody2DHere = sticky.rigidBody2D;
            root.stickyBubbleEngine.prefab = sticky;

            var balloon = Element<LiftingBalloonBehaviour>(holder, "liftingBalloon", Tags.LIFTING_BALLOON, Layers.DEFAULT);
            balloon.gameObject.AddComponent<Rigidbody2D>();
            // As a trigger the balloon reports contacts without pushing anything with its circle.
            Circle(balloon.gameObject).isTrigger = true;
            // The collider behaviour is handed a reference back to the balloon, so its collision
            // callbacks can reach it.
            balloon.gameObject.AddComponent<LiftingBalloonColliderBehaviour>().liftingBalloon = balloon;
            root.liftingBalloonEngine.prefab = balloon;

            var turbine = Element<TurbineBehaviour>(holder, "turbine", Tags.TURBINE, Layers.DEFAULT);
            turbine.rigidbody2DHere = turbine.gameObject.AddComponent<Rigidbody2D>();
            turbine.turbineRenderer = turbine.gameObject.AddComponent<SpriteRenderer>();
            turbine.fireParticles = Child<ParticleSystem>(turbine.transform, "fireParticles");
            turbine.turbineFlameTrigger = Child<TurbineFlameTrigger>(turbine.transform, "flameTrigger");
            turbine.turbineFlameTrigger.turbine = turbine;
            // The flame box sits on the trigger child, not on the turbine, so toggling that child
            // turns the flame's reach on and off.
            var flame = turbine.turbineFlameTrigger.gameObject.AddComponent<BoxCollider2D>();
            flame.size = new Vector2(3f, 0.6f);
            // Size 3 with offset 2 puts the box from local x 0.5 to 3.5, ahead of the turbine
            // along its x axis.
            flame.offset = new Vector2(2f, 0f);
            flame.isTrigger = true;
            // The flame trigger starts switched off.
            turbine.turbineFlameTrigger.gameObject.SetActive(false);
            // The turbine engine takes its template through its pool rather than a direct prefab
            // field.
            root.turbineEngine.pool.prefab = turbine;

            // ObjectiveBalloon returns the behaviour, but this engine's field holds the
            // GameObject.
            root.objectiveBalloonEngine.balloonPrefab = ObjectiveBalloon(holder).gameObject;
            // The fireball keeps its existing pool prefab object; only its parts are replaced.
            Fireball(root.fireballProjectileEngine.fireballBehaviourPool.prefab);
        }

        /// <summary>
        /// The fireball's body, its physics collider (the one got by type, so added first), trigger, trigger reporter and speed
        /// keeper on its own tagged object; its mass turns the launch impulse into 10 units a second.
        /// </summary>
        private static void Fireball(FireballBehaviour fireball)
        {
            foreach (var part in new Component[] { fireball.rigidBody2d, fireball.phyiscsCollider2d, fireball.triggerCollider2d, fireball.colliderEventsReporter, fireball.maintainSpeedBehaviour })
            {
                // Each part sits on a child object of its own, so destroying that object removes
                // the old part. DestroyImmediate takes effect at once, before the replacements are
                // added below; Destroy would wait until the end of the frame.
                Object.DestroyImmediate(part.gameObject);
            }
            var go = fireball.gameObject;
            go.tag = Tags.FIREBALL;
            fireball.rigidBody2d = go.AddComponent<Rigidbody2D>();
            // Velocity change is impulse divided by mass, so 10 units a second at mass 35
            // corresponds to a launch impulse of 350.
            fireball.rigidBody2d.mass = 35f;
            fireball.phyiscsCollider2d = Circle(go);
            fireball.triggerCollider2d = Circle(go);
            fireball.triggerCollider2d.isTrigger = true;
            fireball.colliderEventsReporter = go.AddComponent<ColliderEventsReporter>();
            fireball.maintainSpeedBehaviour = go.AddComponent<MaintainSpeedBehaviour>();
        }

        /// <summary>
        /// The balloon's body weighs what its equilibrium force holds up, so it hovers while grid bubbles fill the
        /// sensor above it and climbs once they are gone; bubbles it gets past enter the sensor below it.
        /// </summary>
        private static ObjectiveBalloonBehaviour ObjectiveBalloon(Transform holder)
        {
            var balloon = Element<ObjectiveBalloonBehaviour>(holder, "objectiveBalloon", Tags.OBJECTIVE_BALLOON, Layers.DEFAULT);
            balloon.topBalloonRigidBody = balloon.gameObject.AddComponent<Rigidbody2D>();
            // With Unity's default gravity of 9.81 the body's weight equals equilibriumForce. For
            // example, a force of 98.1 gives mass 10.
            balloon.topBalloonRigidBody.mass = balloon.equilibriumForce / 9.81f;
            // Linear drag of 2 damps the climb and sway that come from the applied force.
            balloon.topBalloonRigidBody.drag = 2f;
            balloon.circleCollider = balloon.gameObject.AddComponent<CircleCollider2D>();
            balloon.circleCollider.radius = 0.9f;
            balloon.forceApplicationPoint = balloon.transform;
            var obstacles = Child<CircleCollider2D>(balloon.transform, "obstaclesSensor");
            obstacles.isTrigger = true;
            obstacles.radius = 0.8f;
            // A radius of 0.8 centred 1 above the balloon covers local y 0.2 to 1.8, just over the
            // balloon's own 0.9 circle.
            obstacles.offset = new Vector2(0f, 1f);
            balloon.obstaclesSensorReporter = obstacles.gameObject.AddComponent<ColliderEventsReporter>();
            // Both reporters listen on the same sensor: one for enter and exit events, the other
            // for stay events.
            balloon.obstaclesSensorStayReporter = obstacles.gameObject.AddComponent<ColliderStayEventsReporter>();
            var passed = Child<CircleCollider2D>(balloon.transform, "passedBubblesSensor");
            passed.isTrigger = true;
            passed.radius = 0.3f;
            // A radius of 0.3 centred 1 below covers local y -1.3 to -0.7, under the balloon's
            // body.
            passed.offset = new Vector2(0f, -1f);
            balloon.passedBubblesSensor = passed.gameObject.AddComponent<PassedBubblesSensorBehaviour>();
            // The sensor is handed the balloon so it can report passed bubbles back to it.
            balloon.passedBubblesSensor.objectiveBalloon = balloon;
            balloon.topFlameParticleSystem = Child<ParticleSystem>(balloon.transform, "topFlame");
            balloon.leftFlameAnchor = Child<Transform>(balloon.transform, "leftFlameAnchor");
            balloon.rightFlameAnchor = Child<Transform>(balloon.transform, "rightFlameAnchor");
            // This particle object is a child of the holder, not of the balloon, so it stays a
            // separate inactive template.
            balloon.sideFlameParticlesPrefab = Child<ParticleSystem>(holder, "sideFlameParticles").transform;
            return balloon;
        }

        private static T Bouncer<T>(Transform holder, string name, Vector2 box) where T : BouncerBehaviour
        {
            var bouncer = Element<T>(holder, name, Tags.BOUNCER, Layers.BOUNCERS);
            // A zero box is the signal to use a circle instead of a box collider.
            if (box == Vector2.zero)
            {
                // Circle first sets the bubble radius; it is then overwritten with 0.4.
                Circle(bouncer.gameObject).radius = 0.4f;
            }
            else
            {
                bouncer.gameObject.AddComponent<BoxCollider2D>().size = box;
            }
            bouncer.spriteRenderer = bouncer.gameObject.AddComponent<SpriteRenderer>();
            return bouncer;
        }

        private static T Element<T>(Transform holder, string name, string tag, string layer) where T : Component
        {
            var go = new GameObject(name);
            // With false, the new object keeps a zero local position and unit scale under the
            // holder.
            go.transform.SetParent(holder, false);
            go.tag = tag;
            // The layer is looked up by name from the Layers constants.
            go.layer = LayerMask.NameToLayer(layer);
            return go.AddComponent<T>();
        }

        private static T Child<T>(Transform parent, string name) where T : Component
        {
            // The child keeps Unity's default tag and layer, not its parent's.
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        private static CircleCollider2D Circle(GameObject go)
        {
            var collider = go.AddComponent<CircleCollider2D>();
            collider.radius = BubbleRadius;
            return collider;
        }
    }
}
