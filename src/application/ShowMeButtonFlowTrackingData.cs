/*
 * Holds a random hex uuid plus the source type and name of one show-me button flow; only LevelName
 * can be set after construction.
 */
namespace alsanor.spiritbubbles.application
{
    public class ShowMeButtonFlowTrackingData
    {
        public readonly string uuid;

        public ShowMeButtonFlowTrackingData(string sourceType, string sourceName)
        {
            uuid = System.Guid.NewGuid().ToString("N");
            this.SourceType = sourceType;
            this.SourceName = sourceName;
        }

        public string SourceType { get; private set; }
        public string SourceName { get; private set; }
        public string LevelName { get; set; }
    }
}
