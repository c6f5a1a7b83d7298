/*
 * Plain hinge: connecting adds one HingeJoint2D to the bubble's rigidbody, and connecting twice
 * throws. Disconnecting destroys the joint, so the behaviour can connect again.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    public class HingeBehaviour : BaseHingeBehaviour
    {
        private HingeJoint2D _hingeJoint;

        public override void ConnectBubble(BubbleBehaviour bubble) {
            if (_hingeJoint != null) {
                throw new UnityException("Trying to connect a hinge twice");
            }

            Rigidbody2D otherRb = bubble.rigidbody2DHere;

            _hingeJoint = gameObject.AddComponent<HingeJoint2D>();
            _hingeJoint.connectedBody = otherRb;
        }

        public override void Disconnect() {
            if (_hingeJoint != null) {
                Destroy(_hingeJoint);
                _hingeJoint = null;
            }
        }
    }
}
