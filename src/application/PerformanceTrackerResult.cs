namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Frame times measured over one operation. Times are in seconds; aboveThresholdRatio is the
    /// share of frames slower than the tracker's threshold.
    /// </summary>
    public class PerformanceTrackerResult
    {
        public string operation;
        public string parameter;
        public float duration;
        public float highestFrameTime;
        public float aboveThresholdRatio;
    }
}
