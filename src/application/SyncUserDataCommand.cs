using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Syncs the user data with the server.
    /// </summary>
    public class SyncUserDataCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
