using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Blocks with the update prompt while the app version is below GeneralConfig.forceUpdateTo.
    /// </summary>
    public class CheckForForceUpdateCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new System.NotImplementedException("J7");
        }
    }
}
