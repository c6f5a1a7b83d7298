using alsanor.spiritbubbles.foundation;
using System.Collections;

namespace alsanor.spiritbubbles.application
{

    /// <summary>
    /// Reached only in builds defining SPIRIT_BUBBLES_CI, through ApplicationController.
    /// </summary>
    public class LoadListOfScreensCommand : AsyncCommand
    {

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            yield break;
        }
    }
}
