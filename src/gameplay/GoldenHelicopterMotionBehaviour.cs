/*
 * Keeps a hinged body swinging. Each physics step it tracks the peak joint speed of the current
 * swing. When the joint speed changes sign and that peak stayed under 60, it adds a small torque
 * whose sign follows the new direction, then resets the peak.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    public class GoldenHelicopterMotionBehaviour : MonoBehaviour
    {
        public Rigidbody2D rigidbodyHere;

        public HingeJoint2D hingeJointHere;

        private float _highestJointSpeedOnSwing;

        private bool _swingClockwise = false;

        void FixedUpdate()
        {
            float jointSpeed = hingeJointHere.jointSpeed;
            float absJointSpeed = Mathf.Abs(jointSpeed);

            if (absJointSpeed > _highestJointSpeedOnSwing)
            {
                _highestJointSpeedOnSwing = absJointSpeed;
            }

            if (_swingClockwise && jointSpeed < 0 || !_swingClockwise && jointSpeed > 0)
            {
                _swingClockwise = !_swingClockwise;

                // Example: a peak of 40 gives a torque of (60 - 40) * 0.01 = 0.2.
                if (_highestJointSpeedOnSwing < 60)
                {
                    float torqueSign = !_swingClockwise ? 1f : -1f;
                    rigidbodyHere.AddTorque(torqueSign * (60f - _highestJointSpeedOnSwing) * .01f);
                }

                _highestJointSpeedOnSwing = 0;
            }
        }
    }
}
