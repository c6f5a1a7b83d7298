using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Swaps the loaded and the queued cannon bubbles.
    /// </summary>
    public class SwapCannonBubblesCommand : BaseNoAllocCommand
    {
        public void Execute()
        {
            throw new NotImplementedException("J22");
        }
    }
}
