using System;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A tutorial tied to a map node, shown once its trigger holds for that node.
    /// </summary>
    public class CityNodeTutorial : BaseCityTutorial
    {
        public enum Trigger
        {
            LevelUnlocked,
            BuildingUnlocked,
            BuildingHasEnoughBuilders
        }

        public readonly NodePath path;
        public readonly Trigger trigger;

        public CityNodeTutorial(NodePath path, Trigger trigger, string tutorialId, Type commandType)
            : base(tutorialId, commandType)
        {
            this.path = path;
            this.trigger = trigger;
        }
    }
}
