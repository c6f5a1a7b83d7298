namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Whether a city tutorial is running, and the context handed to the on-demand tutorial being
    /// started.
    /// </summary>
    public class CityTutorialsModel
    {
        public bool isTutorialRunning;
        public OnDemandTutorialContext currentOnDemandTutorialContext;
    }
}
