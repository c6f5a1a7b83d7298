/*
 * Turns a screen input position into a cannon angle in degrees, measured from the cannon's local
 * up axis and held within ±75. The point goes into the cannon's local space, may be mirrored, is
 * passed per axis through two HighCutFilters, then goes through Atan2 and is clamped.
 * ResetInputFilters resets both filters together.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class CannonAngleCalculator
    {
        private const int INPUT_FILTER_DELAY = 6;
        private const float CANNON_MAX_ANGLE = 75.0f;

        private Transform _cannonTransform;
        private Camera _gameCamera;

        private HighCutFilter _xFilter;
        private HighCutFilter _yFilter;
        
        public CannonAngleCalculator(Transform cannonTransform, Camera gameCamera)
        {
            _cannonTransform = cannonTransform;
            _gameCamera = gameCamera;

            _xFilter = new HighCutFilter(INPUT_FILTER_DELAY);
            _yFilter = new HighCutFilter(INPUT_FILTER_DELAY);
        }

        public float Angle(Vector2 inputPosition, bool inverted, out bool clamped)
        {
            float angle = 0;
            var inputWordPosition = _gameCamera.ScreenToWorldPoint(inputPosition);
            var cannonDirection = _cannonTransform.InverseTransformPoint(inputWordPosition);
            if (inverted)
            {
                // Mirroring the local vector makes the cannon aim away from the input point
                // instead of toward it.
                cannonDirection *= -1;
            }

            cannonDirection.x = _xFilter.Filter(cannonDirection.x);
            cannonDirection.y = _yFilter.Filter(cannonDirection.y);

            // Subtracting 90 makes local up read 0, local right -90 and local left +90, so raw
            // results run from -270 to 90.
            angle = -90 + Mathf.Atan2(cannonDirection.y, cannonDirection.x) * Mathf.Rad2Deg;

            clamped = false;
            
            // An angle below -180 means the point is down and to the left. For example, (-1,-1)
            // gives Atan2 -135, so -225, which snaps to +75 on the left rather than to -75. A
            // point straight down gives exactly -180 and falls to the -75 case.
            if (angle < -180)
            {
                angle = CANNON_MAX_ANGLE;
                clamped = true;
            }
            else if (angle > CANNON_MAX_ANGLE)
            {
                angle = CANNON_MAX_ANGLE;
                clamped = true;
            }
            else if (angle < -CANNON_MAX_ANGLE)
            {
                angle = -CANNON_MAX_ANGLE;
                clamped = true;
            }
            
            return angle;
        }

        public void ResetInputFilters()
        {
            _xFilter.Reset();
            _yFilter.Reset();
        }
    }
}
