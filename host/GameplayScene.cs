/*
 * Finishes a Gameplay scene root whose fields SceneTable.Build has already filled, just before
 * that root is activated. First it moves every component held in a prefab-named field under one
 * inactive holder and fills public lists left null. Then it positions the camera, the walls
 * parented to it, the level-bottom sensor and both cannons. It builds the bubble, cannon-bubble
 * appearance and hinge prefabs, and passes the holder to ElementPrefabs.Setup for the remaining
 * elements. Last come the collectible, torch and pigeon-house fixes and a SkeletonAnimation for
 * each Spine wrapper that lacks one.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

namespace Host
{
    /// <summary>
    /// The least the blank Gameplay scene plays with: its prefabs kept under an inactive holder, one camera seeing
    /// y 0..20 that the cannon, the walls and the screen top move with, the level-bottom sensor where the level ends
    /// (just under the first screen), and the bubble, cannon-bubble and hinge prefabs built as the game's code uses them.
    /// </summary>
    public static class GameplayScene
    {
        private const float BubbleRadius = 0.51f;
        /// <summary>
        /// The pre-collision trigger reaches 0.19 beyond the 0.51 body radius.
        /// </summary>
        private const float PreCollisionRadius = 0.7f;

        public static void Setup(GameplayContextBootstrap root)
        {
            var holder = new GameObject("prefabs");
            // The holder is switched off before anything is parented to it, so the templates never
            // run as live scene objects. It sits under the root object.
            holder.SetActive(false);
            holder.transform.SetParent(root.transform, false);
            // Passing true includes components on inactive objects, which covers everything the
            // scene filler created.
            foreach (var component in root.GetComponentsInChildren<Component>(true))
            {
                // Unity never leaves a serialized list null.
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                    .Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) && f.GetValue(component) == null))
                {
                    // Activator.CreateInstance with the closed List type gives an empty list of
                    // the right element type.
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    // A GameObject-typed field is not a Component, so this cast yields null and
                    // such prefabs stay where they are.
                    var prefab = field.GetValue(component) as Component;
                    // Only objects that have a parent are moved, which leaves a prefab on a root
                    // object alone.
                    if (prefab != null && prefab.transform.parent != null)
                    {
                        prefab.transform.SetParent(holder.transform, false);
                    }
                }
            }

            var camera = root.gameplayCameraEngine.cameraHere;
            // At z -10 with an orthographic size of 10, the camera centred at y 10 sees y 0 to 20.
            camera.transform.position = new Vector3(0f, 10f, -10f);
            camera.orthographicSize = 10f;
            root.cannonEngine.gameCamera = camera;
            root.fireballCannonEngine.gameCamera = camera;
            root.stickyBubbleEngine.hexGrid = root.hexGrid;
            root.objectiveCollectibleEngine.hexGrid = root.hexGrid;

            // The walls are children of the camera at local z 10, so they sit at world z 0. Their
            // height of 22 covers world y -1 to 21 while the camera is at 10.
            Collider(camera.transform, "leftWall", new Vector2(-6f, 0f), new Vector2(1f, 22f), Tags.WALL, Layers.DEFAULT);
            Collider(camera.transform, "rightWall", new Vector2(6f, 0f), new Vector2(1f, 22f), Tags.WALL, Layers.DEFAULT);
            // Centred at local y 10.5 with height 1, this spans world y 20 to 21, just above the
            // top of the view.
            Collider(camera.transform, "screenTop", new Vector2(0f, 10.5f), new Vector2(13f, 1f), Tags.UNTAGGED, Layers.SCREEN_TOP);
            var levelBottom = root.levelBottomSensorEngine.gameObject;
            // With a 30-wide, 1-tall box at y -1, the sensor spans y -1.5 to -0.5, just below the
            // view's bottom at 0.
            levelBottom.transform.position = new Vector3(0f, -1f, 0f);
            levelBottom.tag = Tags.LEVEL_BOTTOM;
            var sensor = levelBottom.AddComponent<BoxCollider2D>();
            sensor.size = new Vector2(30f, 1f);
            sensor.isTrigger = true;

            // The bubble appearance config is read from Resources under SceneAssets.
            var config = Resources.Load<alsanor.spiritbubbles.gameplay.config.BubbleAppearanceConfig>("SceneAssets/BubbleAppearanceConfig");
            var bubble = Bubble(holder.transform, config);
            root.bubblesEngine.bubblePrefab = bubble;
            // Both cannons read the bubble radius from this same prefab, so their aiming matches
            // the grid bubbles.
            root.cannonEngine.bubblePrefabForGettingRadius = bubble;
            root.fireballCannonEngine.bubblePrefabForGettingRadius = bubble;
            var cannonBubble = root.cannonEngine.cannonBubblesPool.prefab;
            // Unity's overloaded null check also catches a destroyed appearance.
            if (cannonBubble.appearance != null)
            {
                // The old appearance object is removed at once, so the cannon bubble ends up with
                // only the one built on the next line.
                UnityEngine.Object.DestroyImmediate(cannonBubble.appearance.gameObject);
            }
            cannonBubble.appearance = Appearance(cannonBubble.transform, config);
            root.hingesEngine.hingePrefab = Hinge<HingeBehaviour>(holder.transform, "hinge");
            root.hingesEngine.goldenHingePrefab = Hinge<HingeBehaviour>(holder.transform, "goldenHinge");
            // Plain hinges get a CircleCollider2D at Unity's default radius. Helicopter hinges get
            // a HingeJoint2D child instead.
            root.hingesEngine.hingePrefab.gameObject.AddComponent<CircleCollider2D>();
            root.hingesEngine.goldenHingePrefab.gameObject.AddComponent<CircleCollider2D>();
            root.hingesEngine.helicopterHingePrefab = HelicopterHinge(holder.transform, "helicopterHinge");
            root.hingesEngine.goldenHelicopterHingePrefab = HelicopterHinge(holder.transform, "goldenHelicopterHinge");
            // This runs after the holder exists, so the element prefabs are parented under it too.
            ElementPrefabs.Setup(root, holder.transform);

            Collectible(root.objectiveCollectibleEngine.collectiblePrefab);
            var torch = root.fireObjectiveEngine.flammablePrefab.gameObject;
            torch.tag = Tags.FLAMMABLE;
            var torchTrigger = torch.AddComponent<CircleCollider2D>();
            // The torch's trigger radius of 0.5 is set on its own object, next to its behaviour.
            torchTrigger.radius = 0.5f;
            torchTrigger.isTrigger = true;
            // The pigeon house body is made kinematic, so physics forces do not move it.
            root.pigeonHouseEngine.housePrefab.houseRigidbody.isKinematic = true;

            foreach (var cannon in new Component[] { root.cannonEngine, root.fireballCannonEngine })
            {
                cannon.transform.SetParent(camera.transform, false);
                // The cannons move with the camera. Local y -8.5 and z 10 put them at world y 1.5
                // and z 0 while the camera sits at y 10.
                cannon.transform.localPosition = new Vector3(0f, -8.5f, 10f);
            }
            var swapArea = root.cannonEngine.bubblesSwapArea;
            root.cannonEngine.queuedBubbleAnchor.localPosition = new Vector3(-1.5f, -0.3f, 0f);
            // The swap areas copy the anchors' world positions at this moment, so the queued
            // anchor must be placed first.
            swapArea.queuedBubbleSwapAreaCenter.position = root.cannonEngine.queuedBubbleAnchor.position;
            swapArea.loadedBubbleSwapAreaCenter.position = root.cannonEngine.loadedBubbleAnchor.position;
            swapArea.queuedBubbleSwapAreaRadius = 0.7f;
            swapArea.loadedBubbleSwapAreaRadius = 0.7f;
            // Passing true keeps the loaded anchor's world position while it becomes a child of
            // the cannon body, so the copied centre still matches.
            root.cannonEngine.loadedBubbleAnchor.SetParent(root.cannonEngine.cannonBody, true);

            // Only wrappers with no skeleton get one, on a new child object.
            foreach (var wrapper in root.GetComponentsInChildren<alsanor.spiritbubbles.foundation.SpineCharacterWrapper>(true).Where(w => w.skeletonAnimation == null))
            {
                var skeleton = new GameObject("skeletonAnimation");
                skeleton.transform.SetParent(wrapper.transform, false);
                wrapper.skeletonAnimation = skeleton.AddComponent<Spine.Unity.SkeletonAnimation>();
            }
        }

        private static void Collider(Transform parent, string name, Vector2 position, Vector2 size, string tag, string layer)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            // Local z 10 cancels the camera's z of -10, so the collider sits at world z 0.
            go.transform.localPosition = new Vector3(position.x, position.y, 10f);
            go.tag = tag;
            go.layer = LayerMask.NameToLayer(layer);
            go.AddComponent<BoxCollider2D>().size = size;
        }

        /// <summary>Body, collider, bubble and grid node on one object tagged Bubble; the larger pre-collision trigger and the appearance on children.</summary>
        private static BubbleBehaviour Bubble(Transform holder, alsanor.spiritbubbles.gameplay.config.BubbleAppearanceConfig config)
        {
            var go = new GameObject("bubble");
            go.transform.SetParent(holder, false);
            go.tag = Tags.BUBBLE;
            // The body is added first so that the bubble and its grid node can share it.
            var body = go.AddComponent<Rigidbody2D>();
            var bubble = go.AddComponent<BubbleBehaviour>();
            bubble.rigidbody2DHere = body;
            bubble.circleCollider = go.AddComponent<CircleCollider2D>();
            bubble.circleCollider.radius = BubbleRadius;
            go.AddComponent<GridNodeBehaviour>().rigidbody2DHere = body;
            var trigger = new GameObject("preCollisionTrigger");
            trigger.transform.SetParent(go.transform, false);
            // The trigger child gets its own tag, so its contacts can be told apart from the
            // body's.
            trigger.tag = Tags.BUBBLE_PRE_COLLISION_TRIGGER;
            bubble.preCollisionTrigger = trigger.AddComponent<CircleCollider2D>();
            bubble.preCollisionTrigger.radius = PreCollisionRadius;
            bubble.preCollisionTrigger.isTrigger = true;
            bubble.appearance = Appearance(go.transform, config);
            return bubble;
        }

        /// <summary>A collectible is a grid node like a bubble: body, collider and grid node on its own object.</summary>
        private static void Collectible(ObjectiveCollectibleBehaviour collectible)
        {
            var go = collectible.gameObject;
            go.tag = Tags.OBJECTIVE_COLLECTIBLE;
            // The collectible joins the grid layer with the bubble radius, matching grid bubbles.
            go.layer = LayerMask.NameToLayer(Layers.GRID);
            // The filler put the collider on a child object; that child is destroyed and a new
            // collider is added on the collectible's own object.
            UnityEngine.Object.DestroyImmediate(collectible.circleCollider.gameObject);
            collectible.circleCollider = go.AddComponent<CircleCollider2D>();
            collectible.circleCollider.radius = BubbleRadius;
            // The body is added here and passed straight to the new grid node, which uses it.
            go.AddComponent<GridNodeBehaviour>().rigidbody2DHere = go.AddComponent<Rigidbody2D>();
        }

        private static BubbleAppearanceBehaviour Appearance(Transform parent, alsanor.spiritbubbles.gameplay.config.BubbleAppearanceConfig config)
        {
            var go = new GameObject("appearance");
            go.transform.SetParent(parent, false);
            var appearance = go.AddComponent<BubbleAppearanceBehaviour>();
            appearance.config = config;
            appearance.fakeLightingBehaviour = go.AddComponent<FakeLightingBehaviour>();
            // The sprite objects are created at scene root and only then moved under the
            // appearance, with local position zero.
            appearance.fakeLightingBehaviour.spriteRenderer1 = new GameObject("sprite1").AddComponent<SpriteRenderer>();
            appearance.fakeLightingBehaviour.spriteRenderer2 = new GameObject("sprite2").AddComponent<SpriteRenderer>();
            appearance.fakeLightingBehaviour.spriteRenderer1.transform.SetParent(go.transform, false);
            appearance.fakeLightingBehaviour.spriteRenderer2.transform.SetParent(go.transform, false);
            // Blue is the collection the appearance starts with.
            appearance.fakeLightingBehaviour.spriteCollection = config.GetCollection(BubbleColor.Blue);
            return appearance;
        }

        /// <summary>A hinge holds its bubble through a joint on its own kinematic body.</summary>
        private static T Hinge<T>(Transform holder, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(holder, false);
            // Hinges start with a kinematic body.
            go.AddComponent<Rigidbody2D>().isKinematic = true;
            return go.AddComponent<T>();
        }

        private static HelicopterHingeBehaviour HelicopterHinge(Transform holder, string name)
        {
            var hinge = Hinge<HelicopterHingeBehaviour>(holder, name);
            hinge.rigidbody2DHere = hinge.GetComponent<Rigidbody2D>();
            // The helicopter hinge reuses the body that Hinge added, but makes it dynamic.
            hinge.rigidbody2DHere.isKinematic = false;
            var collider = new GameObject("helicopterHingeCollider");
            collider.transform.SetParent(hinge.transform, false);
            // The joint sits on a child object, which the hinge holds in its collider field.
            hinge.helicopterHingeCollider = collider.AddComponent<HingeJoint2D>();
            return hinge;
        }
    }
}
