/*
 * Drives one turbine that is hinged to a grid bubble and clogged by another. TurbineEngine calls
 * ConnectBubble once after attaching the data. That call sets the rotation and copies the duration
 * and force from the data. It also adds the hinge and, for weak connections, two distance joints
 * to the clogging bubble. UnclogTurbine removes those joints and starts a fixed-step routine. The
 * routine pushes the turbine backwards, and pushes any objective balloon reported by the flame
 * trigger forwards. Disconnect destroys the joints and stops an active flight, so the pooled
 * instance comes back empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class TurbineBehaviour : DataBehaviour<TurbineData>
    {
        public Rigidbody2D rigidbody2DHere;
        public TurbineFlameTrigger turbineFlameTrigger;
        public ParticleSystem fireParticles;

        public SpriteRenderer turbineRenderer;

        public Sprite turbineOn;
        public Sprite turbineOff;

        /// <summary>
        /// OnTurbineFall copies this into _flyingForce, so it replaces the data force from the next
        /// fixed step onward.
        /// </summary>
        public float forceWhileFalling = 80;

        private IEnumerator _flyingCoroutine;
        private HingeJoint2D _hingeJoint;
        private Rigidbody2D _objectiveBallonRigidbody;

        /// <summary>
        /// Both defaults are overwritten by ConnectBubble from the data before any flight can
        /// start.
        /// </summary>
        private float _fireDuration = 3.5f;
        private float _flyingForce = 400f;

        /// <summary>
        /// Filled only for weak connections and emptied by both UnclogTurbine and Disconnect.
        /// </summary>
        List<DistanceJoint2D> _distanceJointsToCloggingGridNode = new List<DistanceJoint2D>();

        /// <summary>
        /// The rotation and sprite are set before the double-connect check, so a second call
        /// changes them before it throws.
        /// </summary>
        public void ConnectBubble(GridNodeBehaviour bubbleBehaviour, GridNodeBehaviour cloggingBubble)
        {
            UpdateMuzzleRotation();
            turbineRenderer.sprite = turbineOff;

            if (_hingeJoint != null)
            {
                throw new UnityException("Trying to connect to a turbine twice");
            }
            
            _fireDuration = data.duration;
            _flyingForce = data.force;

            var otherBody = bubbleBehaviour.rigidbody2DHere;
            _hingeJoint = gameObject.AddComponent<HingeJoint2D>();
            _hingeJoint.connectedBody = otherBody;
            _hingeJoint.autoConfigureConnectedAnchor = false;
            _hingeJoint.enableCollision = false;
            // Min and max of 0 lock the turbine at its current angle whenever useLimits is on.
            _hingeJoint.limits = new JointAngleLimits2D { min = 0f, max = 0f };
            var isWeakConnecting = data.connectedGridNode.isWeakConnecting;
            // A weakly connecting node leaves the hinge free to rotate. The distance joints below
            // hold it instead, until FlyingRoutine switches the limits on.
            _hingeJoint.useLimits = !isWeakConnecting;
            
            if (isWeakConnecting)
            {
                // The two distance joints keep a weakly connected turbine from swinging while it
                // is clogged. The anchors are local, so they turn with the turbine, and
                // UnclogTurbine removes the joints.
                var points = new[]
                {
                    new Vector2(0.4f, 0.2f),
                    new Vector2(0.4f, -0.2f)
                };
                // Adds one joint per local anchor, two in all. Each joint ties the turbine to the
                // clogging bubble's body.
                for (var i = 0; i < points.Length; i++)
                {
                    var distanceJoint = gameObject.AddComponent<DistanceJoint2D>();
                    _distanceJointsToCloggingGridNode.Add(distanceJoint);
                    distanceJoint.connectedBody = cloggingBubble.rigidbody2DHere;
                    distanceJoint.anchor = points[i];
                }
            }
        }

        /// <summary>
        /// Each step checks its own state, so calling this on a turbine that never connected or
        /// never flew does nothing extra.
        /// </summary>
        public void Disconnect()
        {
            if (_hingeJoint != null)
            {
                Destroy(_hingeJoint);
                _hingeJoint = null;
            }
            CleanUpDistanceJointsToCloggingGridNode();

            if (_flyingCoroutine != null)
            {
                StopCoroutine(_flyingCoroutine);
                _flyingCoroutine = null;
                // Stopping the coroutine skips the end of FlyingRoutine, so the fire and sprite
                // are reset here instead.
                OnFlyingEnd();
            }
        }

        /// <summary>
        /// Requires ConnectBubble first, because the flight sets limits on _hingeJoint. After a
        /// flight finishes, _flyingCoroutine is null again, so another call starts a new flight.
        /// </summary>
        public void UnclogTurbine()
        {
            CleanUpDistanceJointsToCloggingGridNode();
            
            if (_flyingCoroutine == null)
            {
                _flyingCoroutine = FlyingRoutine();
                StartCoroutine(_flyingCoroutine);
            }
            else
            {
                throw new UnityException("Turbine got unclogged twice");
            }
        }

        public void OnObjectiveBalloonEnteredFlame(Rigidbody2D objectiveBallonRigidbody)
        {
            _objectiveBallonRigidbody = objectiveBallonRigidbody;
        }
        public void OnObjectiveBalloonExitedFlame()
        {
            _objectiveBallonRigidbody = null;
        }

        /// <summary>
        /// Only changes the force. The duration loop keeps running with its elapsed time.
        /// </summary>
        public void OnTurbineFall()
        {
            _flyingForce = forceWhileFalling;
        }

        IEnumerator FlyingRoutine()
        {
            OnFlyingStart();
            _hingeJoint.useLimits = true;

            var duration = 0f;
            // A negative _fireDuration keeps the loop running until Disconnect stops it. With 3.5
            // and a fixedDeltaTime of 0.02, it runs 175 steps.
            while (duration < _fireDuration || _fireDuration < 0f)
            {
                // The turbine is pushed along its negative right axis. A balloon in the flame gets
                // the same force along the positive axis.
                var direction = -transform.right;
                rigidbody2DHere.AddForce(direction * _flyingForce);
                
                if (_objectiveBallonRigidbody)
                {
                    _objectiveBallonRigidbody.AddForce(transform.right * _flyingForce);
                }

                // Time is counted in fixed steps because each iteration waits for the next physics
                // update.
                duration += Time.fixedDeltaTime;
                yield return new WaitForFixedUpdate();
            }

            _flyingCoroutine = null;
            OnFlyingEnd();
        }
        
        private void UpdateMuzzleRotation()
        {
            TurbineRotationType turbineRotationType = data.turbineType;
            // Each step of the rotation type turns the turbine 60 degrees about z. For example, a
            // type value of 2 gives 120 degrees.
            float rotationAngle = (int) turbineRotationType * 60;
            transform.rotation =  Quaternion.Euler(0f, 0f, rotationAngle);
        }

        private void ActivateTurbineFire()
        {
            turbineFlameTrigger.gameObject.SetActive(true);
            // Clearing before Play restarts the particles from empty, even if the last flight's
            // flame was still fading.
            fireParticles.Clear(true);
            fireParticles.Play(true);
        }

        private void DeactivateTurbineFire()
        {
            turbineFlameTrigger.gameObject.SetActive(false);
            fireParticles.Stop(true);
        }

        /// <summary>
        /// Destroy removes the components at the end of the frame, but the list is cleared now so
        /// no stale joints stay referenced.
        /// </summary>
        private void CleanUpDistanceJointsToCloggingGridNode()
        {
            foreach (var distanceJoint in _distanceJointsToCloggingGridNode)
            {
                Destroy(distanceJoint);
            }
            _distanceJointsToCloggingGridNode.Clear();
        }

        private void OnFlyingStart()
        {
            ActivateTurbineFire();
            turbineRenderer.sprite = turbineOn;
            AudioEngine.Instance.PlaySFX(Sounds.Gameplay.GP_TURBINE_BUBBLES, duck: false, volume: 0.2f);
        }

        private void OnFlyingEnd()
        {
            DeactivateTurbineFire();
            turbineRenderer.sprite = turbineOff;
        }
    }
}
