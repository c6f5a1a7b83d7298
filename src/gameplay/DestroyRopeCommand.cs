using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Destroys a rope and removes it from the attachedRopes and ropeConnectedNodes of both its nodes.
    /// </summary>
    public class DestroyRopeCommand : BaseNoAllocCommand
    {
        public void Execute(RopeData rope)
        {
            throw new NotImplementedException("J25");
        }
    }
}
