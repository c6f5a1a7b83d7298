namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Samples the frame times from Run until StopTracker.
    /// </summary>
    public class PerformanceTracker
    {
        public static PerformanceTracker Run(string operation, string parameter, float frameTimeThreshold)
        {
            throw new System.NotImplementedException("J6");
        }

        public PerformanceTrackerResult StopTracker()
        {
            throw new System.NotImplementedException("J6");
        }
    }
}
