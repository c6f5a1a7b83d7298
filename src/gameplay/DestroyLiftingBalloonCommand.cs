using System;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Destroys one lifting balloon and unties it from its grid node.
    /// </summary>
    public class DestroyLiftingBalloonCommand : BaseNoAllocCommand
    {
        public void Execute(LiftingBalloonData liftingBalloon)
        {
            throw new NotImplementedException("J25");
        }
    }
}
