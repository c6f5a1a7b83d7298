using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets the shot bubble on fire, so it lights the unlit torches it touches.
    /// </summary>
    public class SetBubbleOnFireCommand : BaseNoAllocCommand
    {
        public void Execute(BubbleData bubble)
        {
            throw new NotImplementedException("J24");
        }
    }
}
