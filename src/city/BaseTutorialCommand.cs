/*
 * Base for individual tutorial commands. FeatureUnlocks is read when a tutorial starts or is
 * skipped, and by default it returns a new empty list.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public abstract class BaseTutorialCommand : AsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { protected get; set; }

        public virtual List<string> FeatureUnlocks
        {
            get
            {
                return new List<string>();
            }
        }
    }
}
