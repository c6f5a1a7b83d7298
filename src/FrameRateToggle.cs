using UnityEngine;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Raises the target frame rate while a high frame rate is requested, and restores the rate
    /// that was set before once the request ends.
    /// </summary>
    public class FrameRateToggle : MonoBehaviour
    {
        public int highFrameRate = 60;

        private bool _isHighFrameRateRequested;
        private int _frameRateBeforeRequest;

        public void SetHighFrameRateRequest(bool isRequested)
        {
            if (isRequested == _isHighFrameRateRequested)
            {
                return;
            }
            _isHighFrameRateRequested = isRequested;

            if (isRequested)
            {
                _frameRateBeforeRequest = Application.targetFrameRate;
                Application.targetFrameRate = highFrameRate;
            }
            else
            {
                Application.targetFrameRate = _frameRateBeforeRequest;
            }
        }

        private void OnDisable()
        {
            SetHighFrameRateRequest(false);
        }
    }
}
