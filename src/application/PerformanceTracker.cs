/*
 * Measures frame times over an operation. Run creates a GameObject that persists across scene
 * loads and carries the tracker, so one measurement can span a scene switch. Unity's Update then
 * counts every frame, keeps the slowest one and counts those over the threshold. StopTracker
 * destroys the object and packs the totals into a PerformanceTrackerResult.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Samples the frame times from Run until StopTracker.
    /// </summary>
    public class PerformanceTracker : MonoBehaviour
    {
        private string _operation;
        private string _parameter;
        private float _frameTimeThreshold;
        private float _startTime;
        private float _highestFrameTime;
        private int _frameCount;
        private int _framesAboveThreshold;

        public static PerformanceTracker Run(string operation, string parameter, float frameTimeThreshold)
        {
            GameObject trackerObject = new GameObject("PerformanceTracker");
            DontDestroyOnLoad(trackerObject);
            PerformanceTracker tracker = trackerObject.AddComponent<PerformanceTracker>();
            tracker._operation = operation;
            tracker._parameter = parameter;
            tracker._frameTimeThreshold = frameTimeThreshold;
            tracker._startTime = Time.realtimeSinceStartup;
            return tracker;
        }

        private void Update()
        {
            // Unscaled time keeps slow frames visible even when the time scale is paused or
            // slowed.
            float frameTime = Time.unscaledDeltaTime;
            _frameCount++;
            _highestFrameTime = Mathf.Max(_highestFrameTime, frameTime);
            if (frameTime > _frameTimeThreshold)
            {
                _framesAboveThreshold++;
            }
        }

        public PerformanceTrackerResult StopTracker()
        {
            // Unity defers Destroy to the end of the frame, so the fields read below are still
            // intact.
            Destroy(gameObject);
            // The ratio guards against zero frames: 3 slow frames out of 60 give 0.05, and
            // stopping before any Update gives 0.
            return new PerformanceTrackerResult
            {
                operation = _operation,
                parameter = _parameter,
                duration = Time.realtimeSinceStartup - _startTime,
                highestFrameTime = _highestFrameTime,
                aboveThresholdRatio = _frameCount > 0 ? (float)_framesAboveThreshold / _frameCount : 0f
            };
        }
    }
}
