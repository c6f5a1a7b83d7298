/*
 * Owns the bubble views. Spawning places a prefab instance at a grid cell or at the shot start and
 * links it to both the bubble data and its grid-node data; removal unlinks both before destroying
 * the view. The shot is moved by hand in FixedUpdate with circle casts rather than by physics, and
 * its contacts are reported through signals. Listeners decide what happens next, and the flight
 * stops once the shot's state leaves Shot. Dropping, removing or re-gridding the shot clears the
 * shot reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates, shoots, drops and removes the bubbles, and reports their collisions.
    /// </summary>
    public class BubblesEngine : BaseEngine, IBubblesEngine
    {
        /// <summary>
        /// A bubble together with the grid column and row it is to be created at.
        /// </summary>
        public struct GridBubbleVO
        {
            public BubbleData bubble;
            public int gridX;
            public int gridY;
        }

        /// <summary>
        /// Dispatched when the shot comes within pre-collision range of a grid bubble of its own
        /// colour on a step with no obstacle ahead.
        /// </summary>
        public Signal<BubbleData, BubbleData> BubbleBubblePreCollidesSignal { get; private set; }
        /// <summary>
        /// The second argument is the grid bubble the shot touched.
        /// </summary>
        public Signal<BubbleData, BubbleData> BubbleBubbleCollidesSignal { get; private set; }
        public Signal<BubbleData, IronBubbleData> BubbleIronBubbleCollidesSignal { get; private set; }
        public Signal<BubbleData, LiftingBalloonData> BubbleLiftingBalloonCollisionSignal { get; private set; }
        public Signal<BubbleData, ShotBubbleObstacleType> BubbleObstacleCollidesSignal { get; private set; }

        /// <summary>
        /// Dispatched for any accepted hit that matches none of the earlier cases, chiefly objects
        /// on the screen-top layer.
        /// </summary>
        public Signal<BubbleData> BubbleReachedScreenTopSignal { get; private set; }

        /// <summary>
        /// Measured in world units per second. At a 0.02 s fixed step the shot travels 0.5 units
        /// per step.
        /// </summary>
        private const float SHOT_SPEED = 25f;
        /// <summary>
        /// Extra passes allowed per step after bounces. The loop runs at most four times, and any
        /// distance still left after the fourth pass is dropped for that step.
        /// </summary>
        private const int MAX_BOUNCES_PER_STEP = 3;
        private const float DROP_IMPULSE = 1f;
        private const float SHARD_IMPULSE = 3f;
        private const float EFFECT_LIFETIME = 1f;

        public BubbleBehaviour bubblePrefab;
        public Transform bubblesContainer;
        public ParticleSystem explosionPrefab;
        public Rigidbody2D shardPrefab;
        public ParticleSystem bubbleFirePrefab;

        [Inject]
        public HexGrid _hexGrid { private get; set; }

        private BubbleBehaviour _shotBubble;
        private Vector2 _shotDirection;
        private readonly RaycastHit2D[] _castHits = new RaycastHit2D[20];
        private int _shotCastMask;

        private void Awake()
        {
            foreach (string layer in new[] { Layers.DEFAULT, Layers.GRID, Layers.BOUNCERS, Layers.SCREEN_TOP })
            {
                // Each named layer sets its own bit, so layer 8, for example, adds 256. The shot
                // cast sees objects on the default, grid, bouncer and screen-top layers.
                _shotCastMask |= 1 << LayerMask.NameToLayer(layer);
            }
        }

        public BubblesEngine()
        {
            // Signals are created in the constructor, so they exist as soon as the component does,
            // before Awake runs.
            BubbleReachedScreenTopSignal = new Signal<BubbleData>();
            BubbleBubblePreCollidesSignal = new Signal<BubbleData, BubbleData>();
            BubbleBubbleCollidesSignal = new Signal<BubbleData, BubbleData>();
            BubbleIronBubbleCollidesSignal = new Signal<BubbleData, IronBubbleData>();
            BubbleLiftingBalloonCollisionSignal = new Signal<BubbleData, LiftingBalloonData>();
            BubbleObstacleCollidesSignal = new Signal<BubbleData, ShotBubbleObstacleType>();
        }

        public void CreateBubble(GridBubbleVO gridBubble)
        {
            // Grid coordinates go through the hex grid to a world position, and the bubble then
            // gets grid physics.
            BubbleBehaviour behaviour = SpawnBubble(gridBubble.bubble, _hexGrid.ToWorldPosition(new IntVector2(gridBubble.gridX, gridBubble.gridY)));
            GameElementPhysicsSetupHelper.ConfigureForGrid(behaviour);
            // Records the starting height for physics culling, taken after the bubble has been
            // placed.
            gridBubble.bubble.GridNodeData.physicsCullingInfo.initialYPos = behaviour.transform.position.y;
        }

        public void UpdateBubblePhysicsConfiguration(BubbleData bubble)
        {
            BubbleBehaviour behaviour = GetBehaviourFromData<BubbleBehaviour>(bubble);
            if (bubble.state == BubbleState.Grid)
            {
                // A shot that joins the grid stops being flown by FixedUpdate.
                if (_shotBubble == behaviour)
                {
                    _shotBubble = null;
                }
                GameElementPhysicsSetupHelper.ConfigureForGrid(behaviour);
            }
            else if (bubble.state == BubbleState.Falling)
            {
                GameElementPhysicsSetupHelper.ConfigureForFall(behaviour);
            }
        }

        public void RemoveBubbles(List<BubbleData> bubbles)
        {
            foreach (BubbleData bubble in bubbles)
            {
                RemoveBubble(bubble);
            }
        }

        public void RemoveBubble(BubbleData bubbleData)
        {
            // Unlinks the shared view from both the bubble and its grid-node data before the view
            // is destroyed.
            BubbleBehaviour behaviour = DetachDataBehaviour<BubbleData, BubbleBehaviour>(bubbleData);
            DetachDataBehaviour<GridNodeData, GridNodeBehaviour>(bubbleData.GridNodeData);
            if (_shotBubble == behaviour)
            {
                _shotBubble = null;
            }
            // Off at once, so no physics message reaches the detached bubble before it is gone.
            behaviour.gameObject.SetActive(false);
            Destroy(behaviour.gameObject);
        }

        public void DropBubbles(List<BubbleData> droppingBubbles)
        {
            foreach (BubbleData bubble in droppingBubbles)
            {
                DropBubble(bubble);
            }
        }

        /// <summary>
        /// The bubble leaves the grid with a small random sideways push.
        /// </summary>
        public void DropBubble(BubbleData droppingBubble)
        {
            BubbleBehaviour behaviour = GetBehaviourFromData<BubbleBehaviour>(droppingBubble);
            if (_shotBubble == behaviour)
            {
                _shotBubble = null;
            }
            GameElementPhysicsSetupHelper.ConfigureForFall(behaviour);
            // A sideways impulse drawn uniformly between -1 and 1.
            behaviour.rigidbody2DHere.AddForce(new Vector2(UnityEngine.Random.Range(-DROP_IMPULSE, DROP_IMPULSE), 0f), ForceMode2D.Impulse);
        }

        /// <summary>
        /// The shot flies at a constant speed, bouncing off walls and bouncers, until it touches a grid
        /// bubble or iron bubble, comes near one of its own colour, or reaches spikes, a lifting balloon or the screen top.
        /// </summary>
        public void ShootBubble(BubbleData bubble, float angle, Vector3 startPosition)
        {
            _shotBubble = SpawnBubble(bubble, startPosition);
            // A kinematic body ignores gravity and forces, so the manual moves in FixedUpdate are
            // its only motion.
            _shotBubble.rigidbody2DHere.isKinematic = true;
            // The default layer keeps the shot out of grid-layer queries such as CheckFreeSpace.
            _shotBubble.gameObject.layer = LayerMask.NameToLayer(Layers.DEFAULT);
            // An angle of 0 shoots straight up, and positive angles turn counterclockwise: 90
            // gives (-1, 0), to the left.
            _shotDirection = Quaternion.Euler(0f, 0f, angle) * Vector3.up;
            _shotBubble.appearance.ShotAppearanceRoutine();
        }

        public Vector2 GetBubblePosition(BubbleData bubble)
        {
            return GetBehaviourFromData<BubbleBehaviour>(bubble).transform.position;
        }

        public Quaternion GetBubbleRotation(BubbleData bubble)
        {
            return GetBehaviourFromData<BubbleBehaviour>(bubble).transform.rotation;
        }

        public void MakeBubbleCollisionDiscrete(BubbleData bubble)
        {
            GetBehaviourFromData<BubbleBehaviour>(bubble).rigidbody2DHere.velocity = Vector2.zero;
        }

        /// <summary>
        /// Whether the cell one bubble away in that direction holds nothing of the grid.
        /// </summary>
        public bool CheckFreeSpace(BubbleData bubble, PowerUpSpawningDirection direction)
        {
            // Up, down and left map to their unit vectors; any other value means right.
            Vector2 offset = direction == PowerUpSpawningDirection.Up ? Vector2.up
                : direction == PowerUpSpawningDirection.Down ? Vector2.down
                : direction == PowerUpSpawningDirection.Left ? Vector2.left : Vector2.right;
            Vector2 cell = GetBubblePosition(bubble) + offset * HexGrid.CELL_SIZE;
            // The cell counts as free when a circle of radius 0.4 cells at that point overlaps no
            // collider on the grid layer.
            return Physics2D.OverlapCircleAll(cell, HexGrid.CELL_SIZE * 0.4f, 1 << LayerMask.NameToLayer(Layers.GRID)).Length == 0;
        }

        /// <summary>
        /// The bubble no longer collides with anything and falls out of the level.
        /// </summary>
        public void MakeBubbleFallThrough(BubbleData bubbleData)
        {
            BubbleBehaviour behaviour = GetBehaviourFromData<BubbleBehaviour>(bubbleData);
            // As a trigger, the collider no longer blocks other bodies or is blocked by them. The
            // pre-collision trigger is switched off as well.
            behaviour.circleCollider.isTrigger = true;
            behaviour.preCollisionTrigger.enabled = false;
        }

        private BubbleBehaviour SpawnBubble(BubbleData bubble, Vector3 position)
        {
            BubbleBehaviour behaviour = Instantiate(bubblePrefab, bubblesContainer);
            behaviour.transform.position = position;
            AttachBehaviourToData(bubble, behaviour);
            // The same view serves both the bubble and its grid-node data. RemoveBubble undoes
            // both links together.
            AttachBehaviourToData(bubble.GridNodeData, behaviour.GetComponent<GridNodeBehaviour>());
            behaviour.appearance.Setup(bubble.color);
            return behaviour;
        }

        private void FixedUpdate()
        {
            // The flight also ends where the grid took the shot in by other means, such as a sticky bubble it touched.
            if (_shotBubble == null || _shotBubble.data == null || _shotBubble.data.state != BubbleState.Shot)
            {
                // Unity's null check also catches a destroyed view, so a stale reference is
                // cleared here and later steps exit at once.
                _shotBubble = null;
                return;
            }
            // The distance budget for this step, which is spent across bounces.
            float distanceLeft = SHOT_SPEED * Time.fixedDeltaTime;
            BubbleData shot = _shotBubble.data;
            // Each pass stops once a listener has removed the shot or changed its state, for
            // example by snapping it into the grid, or once the budget is used up.
            for (int bounce = 0; bounce <= MAX_BOUNCES_PER_STEP && _shotBubble != null && shot.state == BubbleState.Shot && distanceLeft > 0f; bounce++)
            {
                Vector2 position = _shotBubble.transform.position;
                RaycastHit2D hit;
                // Looked up before the shot moves, over the whole remaining distance and with the
                // wider pre-collision radius.
                BubbleBehaviour sameColorBubble = FindSameColorBubble(position, distanceLeft, shot.color);
                if (!FindShotObstacle(position, distanceLeft, out hit))
                {
                    _shotBubble.transform.position = position + _shotDirection * distanceLeft;
                    if (sameColorBubble != null)
                    {
                        // The same-colour signal fires only on a pass with no obstacle ahead. When
                        // something is hit first, that contact takes over.
                        BubbleBubblePreCollidesSignal.Dispatch(shot, sameColorBubble.data);
                    }
                    return;
                }
                // Moves the shot to the point of contact. The rest of the budget carries into the
                // next pass only while the shot is still in flight.
                _shotBubble.transform.position = position + _shotDirection * hit.distance;
                distanceLeft -= hit.distance;
                GameObject hitObject = hit.collider.gameObject;
                BubbleBehaviour hitBubble = hitObject.GetComponent<BubbleBehaviour>();
                IronBubbleBehaviour hitIronBubble = hitObject.GetComponent<IronBubbleBehaviour>();
                LiftingBalloonData hitBalloon = TiedBalloon(hitObject);
                // The order of these checks sets the priority: a bubble component wins over an
                // iron bubble, walls, spikes and balloons on the same object.
                if (hitBubble != null)
                {
                    BubbleBubbleCollidesSignal.Dispatch(shot, hitBubble.data);
                }
                else if (hitIronBubble != null)
                {
                    BubbleIronBubbleCollidesSignal.Dispatch(shot, hitIronBubble.data);
                }
                else if (hitObject.CompareTag(Tags.WALL) || hitObject.CompareTag(Tags.BOUNCER))
                {
                    // Only walls and bouncers redirect the shot. The loop then casts again from
                    // the contact point with the distance that is left.
                    _shotDirection = Vector2.Reflect(_shotDirection, hit.normal);
                }
                else if (hitObject.CompareTag(Tags.SPIKE))
                {
                    BubbleObstacleCollidesSignal.Dispatch(shot, ShotBubbleObstacleType.Spikes);
                }
                else if (hitBalloon != null)
                {
                    BubbleLiftingBalloonCollisionSignal.Dispatch(shot, hitBalloon);
                }
                else
                {
                    BubbleReachedScreenTopSignal.Dispatch(shot);
                }
            }
        }

        private bool FindShotObstacle(Vector2 position, float distance, out RaycastHit2D hit)
        {
            // Casts with the real collision radius. The results share a buffer with the
            // same-colour cast, which has already been read by this point.
            int count = Physics2D.CircleCastNonAlloc(position, _shotBubble.GetCollisionRadius(), _shotDirection, _castHits, distance, _shotCastMask);
            for (int i = 0; i < count; i++)
            {
                GameObject hitObject = _castHits[i].collider.gameObject;
                // A bubble tag alone is not enough: only bubbles on the grid layer stop the shot.
                bool isGridBubble = (hitObject.CompareTag(Tags.BUBBLE) || hitObject.CompareTag(Tags.IRON_BUBBLE)) && hitObject.layer == LayerMask.NameToLayer(Layers.GRID);
                bool isBoundary = hitObject.CompareTag(Tags.WALL) || hitObject.CompareTag(Tags.BOUNCER) || hitObject.layer == LayerMask.NameToLayer(Layers.SCREEN_TOP);
                // A boundary whose normal points along the motion is being left, as happens right
                // after a reflection when the cast starts at the wall, so it is skipped.
                bool isLeavingBoundary = isBoundary && Vector2.Dot(_castHits[i].normal, _shotDirection) >= 0f;
                // Like the aiming line, the shot ends at spikes and at lifting balloons (a trigger).
                bool isEnd = hitObject.CompareTag(Tags.SPIKE) || TiedBalloon(hitObject) != null;
                // Spikes and balloons end the flight even when they are triggers. Every other
                // accepted hit must be a solid collider.
                if (isEnd || ((isGridBubble || isBoundary) && !isLeavingBoundary && !_castHits[i].collider.isTrigger))
                {
                    hit = _castHits[i];
                    return true;
                }
            }
            // An empty hit when nothing qualifies; callers only read the hit when this returns
            // true.
            hit = new RaycastHit2D();
            return false;
        }

        private static LiftingBalloonData TiedBalloon(GameObject hitObject)
        {
            LiftingBalloonColliderBehaviour balloon = hitObject.GetComponent<LiftingBalloonColliderBehaviour>();
            // Null for any object without a balloon collider component.
            return balloon != null ? balloon.liftingBalloon.data : null;
        }

        private BubbleBehaviour FindSameColorBubble(Vector2 position, float distance, BubbleColor color)
        {
            // Uses the grid layer only and the larger pre-collision radius, so a colour match is
            // noticed before contact.
            int count = Physics2D.CircleCastNonAlloc(position, _shotBubble.GetPreCollisionRadius(), _shotDirection, _castHits, distance, 1 << LayerMask.NameToLayer(Layers.GRID));
            for (int i = 0; i < count; i++)
            {
                BubbleBehaviour bubble = _castHits[i].collider.GetComponent<BubbleBehaviour>();
                // Skips the shot itself and any view whose data has been detached.
                if (bubble != null && bubble != _shotBubble && bubble.data != null && bubble.data.color == color)
                {
                    return bubble;
                }
            }
            return null;
        }

        public void PlayExplosion(Vector2 position, BubbleColor color, float delay, int shardsCount)
        {
            StartCoroutine(ExplosionRoutine(position, color, delay, shardsCount));
        }

        private IEnumerator ExplosionRoutine(Vector2 position, BubbleColor color, float delay, int shardsCount)
        {
            // The delay runs on scaled time, so a pause holds it back.
            yield return new WaitForSeconds(delay);
            ParticleSystem explosion = Instantiate(explosionPrefab, position, Quaternion.identity, bubblesContainer);
            // Tints the particles with the fixed tint of the bubble's colour.
            explosion.startColor = color.ToColor();
            explosion.Play();
            // The effect and each shard are destroyed one second after they spawn.
            Destroy(explosion.gameObject, EFFECT_LIFETIME);
            for (int i = 0; i < shardsCount; i++)
            {
                Rigidbody2D shard = Instantiate(shardPrefab, position, Quaternion.identity, bubblesContainer);
                // Each shard gets a random direction and an impulse of strength up to 3.
                shard.AddForce(UnityEngine.Random.insideUnitCircle * SHARD_IMPULSE, ForceMode2D.Impulse);
                Destroy(shard.gameObject, EFFECT_LIFETIME);
            }
        }

        public void AttachFireToBubble(BubbleData bubbleData)
        {
            // Parented to the bubble's view, so the fire follows the bubble and is destroyed
            // together with the view.
            ParticleSystem fire = Instantiate(bubbleFirePrefab, GetBehaviourFromData<BubbleBehaviour>(bubbleData).transform);
            fire.Play();
        }
    }
}
