using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The server-granted commands (see SbsCommandType) waiting to be applied to the user data.
    /// </summary>
    public class CommandBucketModel
    {
        public List<SbsCommand> commands = new List<SbsCommand>();
    }
}
