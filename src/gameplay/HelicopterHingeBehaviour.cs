/*
 * A hinge that carries a bubble from a body driven only vertically. ConnectBubble joins the bubble
 * with an angle-limited HingeJoint2D and reparents a second joint onto the bubble; Disconnect
 * undoes both. While connected, and while the bubble's body isn't kinematic, FixedUpdate rebuilds
 * this body's velocity as a purely vertical value. It also caps the height and keeps the bubble
 * upright.
 */
using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    public class HelicopterHingeBehaviour : BaseHingeBehaviour
    {
        private const float SOUND_VELOCITY_THRESHOLD = 4.0f;

        public float compensationVelocityY = 1.0f;

        public float compensationMinCap = -.1f;

        public float velocityDampingFactor = .7f;

        public Rigidbody2D rigidbody2DHere;

        public HingeJoint2D helicopterHingeCollider;

        private HingeJoint2D _hingeJoint;

        private Rigidbody2D _bubbleRigid;

        private float _velocityY;

        private float _levelHeight;

        private bool _playingSound;

        public override void ConnectBubble(BubbleBehaviour bubble) {
            // Connecting again without a Disconnect throws rather than adding a second joint.
            if (_hingeJoint != null) {
                throw new UnityException("Trying to connect a  helicopter hinge twice");
            }

            Rigidbody2D otherRb = bubble.rigidbody2DHere;
            _bubbleRigid = bubble.rigidbody2DHere;

            rigidbody2DHere.constraints = RigidbodyConstraints2D.FreezePositionY;

            helicopterHingeCollider.transform.parent = bubble.transform;
            helicopterHingeCollider.connectedBody = otherRb;

            _hingeJoint = gameObject.AddComponent<HingeJoint2D>();
            _hingeJoint.connectedBody = otherRb;
            _hingeJoint.autoConfigureConnectedAnchor = true;

            _hingeJoint.enableCollision = false;

            _hingeJoint.useLimits = true;
            // The bubble may swing up to 60 degrees either way relative to this body.
            _hingeJoint.limits = new JointAngleLimits2D() {min = -60, max = 60};
        }

        public override void Disconnect() {
            if (_hingeJoint != null) {
                Destroy(_hingeJoint);

                // Hands the extra joint back to this object so it stops following the bubble.
                helicopterHingeCollider.transform.parent = transform;
                helicopterHingeCollider.connectedBody = null;

                _hingeJoint = null;
                _bubbleRigid = null;
            }
        }

        public void SetLevelHeight(float levelHeight) {
            _levelHeight = levelHeight;
        }

        void FixedUpdate() {
            if (_bubbleRigid != null && !_bubbleRigid.isKinematic) {
                Vector2 velocity = rigidbody2DHere.velocity;

                // Example with the defaults: velocity.y = -1 gives 1 + (-0.7)² = 1.49, which is
                // added to _velocityY because the body isn't rising; a rising body has it
                // subtracted instead.
                float velocityOffset = compensationVelocityY + Mathf.Pow(velocity.y * velocityDampingFactor, 2);
                // _playingSound stops a second coroutine from starting; the flag clears once the
                // PlaySFX yield finishes.
                if (velocity.magnitude >= SOUND_VELOCITY_THRESHOLD && !_playingSound) {
                    StartCoroutine(PlayHelicopterSound());
                }
                
                if (velocity.y <= 0) {
                    _velocityY += velocityOffset;
                }
                else {
                    _velocityY -= velocityOffset;
                }

                _velocityY = Mathf.Max(_velocityY, compensationMinCap); //we don't want to go down
                // X velocity is always set to zero.
                rigidbody2DHere.velocity = new Vector2(0, _velocityY);
                Vector3 position = transform.position;
                // Above _levelHeight the body is moved back down to that height; _levelHeight
                // stays 0 until SetLevelHeight is called.
                if (position.y > _levelHeight) {
                    position.y = _levelHeight;
                    rigidbody2DHere.MovePosition(position);
                }
                _bubbleRigid.MoveRotation(0);
            }
        }

        private IEnumerator PlayHelicopterSound() {
            _playingSound = true;

            AudioEngine audioEngine = AudioEngine.Instance;
            float pitch = Random.Range(0.8f, 1f);
            yield return audioEngine.PlaySFX(Sounds.Gameplay.GP_HELICOPTER_HINGES, false, 0, pitch, 0.5f);

            _playingSound = false;
        }
    }
}
