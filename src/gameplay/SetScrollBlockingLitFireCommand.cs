using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Lets the level scroll only as far as the torches lit so far allow.
    /// </summary>
    public class SetScrollBlockingLitFireCommand : BaseNoAllocCommand
    {
        public void Execute()
        {
            throw new NotImplementedException("J24");
        }
    }
}
