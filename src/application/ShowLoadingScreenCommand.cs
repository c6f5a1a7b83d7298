using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Shows the loading screen that covers a scene switch.
    /// </summary>
    public class ShowLoadingScreenCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new System.NotImplementedException("J2");
        }
    }
}
