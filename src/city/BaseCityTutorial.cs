using System;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A tutorial entry: its id in the saved progress and the BaseTutorialCommand type that runs it.
    /// </summary>
    public abstract class BaseCityTutorial
    {
        public readonly string tutorialId;
        public readonly Type commandType;

        protected BaseCityTutorial(string tutorialId, Type commandType)
        {
            this.tutorialId = tutorialId;
            this.commandType = commandType;
        }
    }
}
