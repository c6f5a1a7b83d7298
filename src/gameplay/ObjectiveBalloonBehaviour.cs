/*
 * Drives the balloon objective's physics and effects: every fixed step it reports any new highest
 * height, adjusts an upward force and applies it to the top rigidbody. The force rises toward
 * elevatingForce while no grid bubble touches the obstacle sensor, and falls toward
 * equilibriumForce for a short delay after contact. Once KeepCurrentHeightAtAnyCost pins a minimum
 * height, sinking below it adds force much faster. Bubbles reaching the bottom sensor are reported
 * through the signals, and side flames play for one second on request.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonBehaviour : DataBehaviour<ObjectiveBalloonData>
    {
        public ColliderEventsReporter obstaclesSensorReporter;
        public ColliderStayEventsReporter obstaclesSensorStayReporter;

        public Rigidbody2D topBalloonRigidBody;
        public Transform forceApplicationPoint;

        public PassedBubblesSensorBehaviour passedBubblesSensor;

        public ParticleSystem topFlameParticleSystem;
        public Transform leftFlameAnchor;
        public Transform rightFlameAnchor;
        public Transform sideFlameParticlesPrefab;
        public CircleCollider2D circleCollider;

        public float stopGravity = -0.2f;
        public float moveGravity = -1f;
        public float equilibriumForce = 150f;
        public float elevatingForce = 300f;
        public float forceChangeValue = 10f;
        public float breakingFreeForceChangeFactor = 10f;
        public float startElevatingDelay = 0.5f;

        public Signal<BubbleData, ObjectiveBalloonData> bubbleEntersBottomSensorSignal = new Signal<BubbleData, ObjectiveBalloonData>();
        public Signal<IronBubbleData, ObjectiveBalloonData> ironBubbleEnterBottomSensorSignal = new Signal<IronBubbleData, ObjectiveBalloonData>();
        public Signal<StickyBubbleData, ObjectiveBalloonData> stickyBubbleEnterBottomSensorSignal = new Signal<StickyBubbleData, ObjectiveBalloonData>();
        public Signal<ObjectiveBalloonBehaviour, float> balloonReachedNewHeightSignal = new Signal<ObjectiveBalloonBehaviour, float>();

        /// <summary>
        /// Starts at float.MinValue so the breaking-free branch of DetermineAcceleration cannot
        /// fire until KeepCurrentHeightAtAnyCost records a real height.
        /// </summary>
        private float _minimumHeight = float.MinValue;

        /// <summary>
        /// Seconds left before the balloon may elevate again; each sensor contact with a grid
        /// bubble resets it to startElevatingDelay.
        /// </summary>
        private float _waitForMove;
        private float _currentForce;
        private float _highestHeight;
        private ParticleSystem _leftFlameParticleSystem;
        private ParticleSystem _rightFlameParticleSystem;
        private bool _areSideFlamesPlaying;

        public void PlaySideFlameEffect()
        {
            // The flag stops a second call during the one-second burst from starting an
            // overlapping coroutine.
            if (!_areSideFlamesPlaying)
            {
                StartCoroutine(PlaySideFlameForOneSecond());
            }
        }

        private IEnumerator PlaySideFlameForOneSecond()
        {
            _areSideFlamesPlaying = true;
            _leftFlameParticleSystem.Play();
            _rightFlameParticleSystem.Play();
            // Random.Range with integers excludes its upper bound, so the variation index runs
            // from 0 to BALLOON_FLAMETHROWER_VARIATIONS minus one.
            AudioEngine.Instance.PlaySFX(Sounds.Gameplay.BALLOON_FLAMETHROWER, false, UnityEngine.Random.Range(0, Sounds.Gameplay.BALLOON_FLAMETHROWER_VARIATIONS), 1f, 8f);
            yield return new WaitForSeconds(1);
            _leftFlameParticleSystem.Stop();
            _rightFlameParticleSystem.Stop();
            _areSideFlamesPlaying = false;
        }

        public void KeepCurrentHeightAtAnyCost()
        {
            _minimumHeight = transform.position.y;
        }

        private void Awake()
        {
            _leftFlameParticleSystem =
                Instantiate(sideFlameParticlesPrefab).GetComponent<ParticleSystem>();
            _rightFlameParticleSystem =
                Instantiate(sideFlameParticlesPrefab).GetComponent<ParticleSystem>();

            // stick particle system node to the left anchor, and make it look forward
            _leftFlameParticleSystem.transform.SetParent(leftFlameAnchor.transform);
            _leftFlameParticleSystem.transform.localPosition = Vector3.zero;
            _leftFlameParticleSystem.transform.localRotation = Quaternion.identity;

            // stick particle system node to the right anchor, and make it look forward
            _rightFlameParticleSystem.transform.SetParent(rightFlameAnchor.transform);
            _rightFlameParticleSystem.transform.localPosition = Vector3.zero;
            _rightFlameParticleSystem.transform.localRotation = Quaternion.identity;

            obstaclesSensorStayReporter.triggerStaySignal.AddListener(HandleSensorTriggerStay);

            // Starts at equilibrium; with _waitForMove at 0, the first fixed steps accelerate it
            // toward elevatingForce.
            _currentForce = equilibriumForce;
        }

        private void Start()
        {
            // Recorded in Start so only heights above the starting position trigger
            // balloonReachedNewHeightSignal.
            _highestHeight = transform.position.y;
        }

        private void OnDestroy()
        {
            obstaclesSensorStayReporter.triggerStaySignal.RemoveListener(HandleSensorTriggerStay);
        }

        private void HandleSensorTriggerStay(Collider2D obj)
        {
            // Both a grid-connectable tag and the grid layer are needed, so connectable objects
            // that are not on the grid layer do not hold the balloon back.
            if (TagsHelper.IsConnectableToGrid(obj.gameObject.tag) &&
                obj.gameObject.layer == LayerMask.NameToLayer(Layers.GRID))
                _waitForMove = startElevatingDelay;
        }

        private void FixedUpdate()
        {
            ReportNewHeightIfNeeded();
            DetermineAcceleration();
            topBalloonRigidBody.AddForce(Vector3.up * _currentForce, ForceMode2D.Force);
        }

        private void ReportNewHeightIfNeeded()
        {
            var height = transform.position.y;
            if (height > _highestHeight)
            {
                _highestHeight = height;
                balloonReachedNewHeightSignal.Dispatch(this, _highestHeight);
            }
        }

        private void DetermineAcceleration()
        {
            // if below the minimum height, then accelerate the ascension
            if (transform.position.y < _minimumHeight)
            {
                // With the defaults this adds 10 × 10 = 100 per fixed step, with no cap, until the
                // balloon climbs back to the minimum height.
                _currentForce += forceChangeValue * breakingFreeForceChangeFactor;
                return;
            }

            // if recovering from gravity/down movement, then put a *break* in the ascension
            if (_currentForce > elevatingForce)
                _currentForce = elevatingForce;

            // Time.deltaTime returns the fixed timestep inside FixedUpdate, so with the default
            // 0.5 the balloon holds back for about 0.5 seconds after the last contact.
            if (_waitForMove > 0)
                _waitForMove -= Time.deltaTime;

            if (_waitForMove > 0)
                Decelerate();
            else
                Accelerate();
        }

        private void Decelerate()
        {
            // Steps down by forceChangeValue while above equilibrium; going from 300 to 150 takes
            // 15 steps of 10.
            if (_currentForce > equilibriumForce)
                _currentForce -= forceChangeValue;

            if (topFlameParticleSystem.isPlaying)
                topFlameParticleSystem.Stop(true);
        }

        private void Accelerate()
        {
            if (_currentForce < elevatingForce)
                _currentForce += forceChangeValue;

            // The sound and flame start only when the flame is not already playing, not on every
            // accelerating step.
            if (!topFlameParticleSystem.isPlaying)
            {
                AudioEngine.Instance.PlaySFX(Sounds.Gameplay.BALLOON_ACCELERATES_CAST, false, 0, UnityEngine.Random.Range(0.8f, 1f), UnityEngine.Random.Range(0.6f, 1f));
                topFlameParticleSystem.Play(true);
            }
        }
    }
}
