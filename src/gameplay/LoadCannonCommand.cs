using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Fills the cannon's queue from its current rule and loads the bubbles into the cannon.
    /// </summary>
    public class LoadCannonCommand : BaseNoAllocCommand
    {
        public void Execute()
        {
            throw new NotImplementedException("J22");
        }
    }
}
