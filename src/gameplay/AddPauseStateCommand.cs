using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Adds a reason for gameplay to be paused. Gameplay runs again once every reason is removed.
    /// </summary>
    public class AddPauseStateCommand : BaseNoAllocCommand
    {
        public void Execute(PauseReason reason)
        {
            throw new NotImplementedException("J21");
        }
    }
}
