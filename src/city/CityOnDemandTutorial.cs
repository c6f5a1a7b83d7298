using System;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A tutorial tied to a situation in a city rather than to a node.
    /// </summary>
    public class CityOnDemandTutorial : BaseCityTutorial
    {
        public enum Trigger
        {
            NotEnoughResourcesForMonument
        }

        public readonly int city;
        public readonly Trigger trigger;

        public CityOnDemandTutorial(int cityNumber, Trigger trigger, string tutorialId, Type commandType)
            : base(tutorialId, commandType)
        {
            city = cityNumber;
            this.trigger = trigger;
        }
    }
}
