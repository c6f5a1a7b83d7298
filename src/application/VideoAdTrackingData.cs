/*
 * Plain mutable fields with no logic; each starts as false, zero or null.
 */
namespace alsanor.spiritbubbles.application
{
    public class VideoAdTrackingData
    {
        public bool inGameplay;
        public int adTime;
        public string origin;
        public string provider;
        public string userAction;
        public int netLives;
    }
}
