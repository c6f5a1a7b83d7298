/*
 * Holds two extra-shot cost values, 100 and 125 unless the loaded config sets others.
 */
namespace alsanor.spiritbubbles.application
{   
    [System.Serializable]
    public class ExtraShotsConfig : IConfig
    {
        public int defaultCost = 100;
        public int randomCost = 125;
    }
}
