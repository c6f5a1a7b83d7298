using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Removes a reason added by AddPauseStateCommand.
    /// </summary>
    public class RemovePauseStateCommand : BaseNoAllocCommand
    {
        public void Execute(PauseReason reason)
        {
            throw new NotImplementedException("J21");
        }
    }
}
