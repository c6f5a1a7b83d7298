using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Switches every iron magnet between active and inactive after a shot.
    /// </summary>
    public class ToggleIronMagnetsCommand : BaseNoAllocCommand
    {
        public void Execute()
        {
            throw new NotImplementedException("J25");
        }
    }
}
