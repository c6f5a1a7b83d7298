using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Points the config service at the current environment and fetches the remote config.
    /// </summary>
    public class ConfigServiceSwitchAndFetchCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new System.NotImplementedException("J7");
        }
    }
}
