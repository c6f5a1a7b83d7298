using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The reasons gameplay is paused for; a reason added twice must be removed twice.
    /// </summary>
    public class PauseModel
    {
        public readonly List<PauseReason> reasons = new List<PauseReason>();
    }
}
