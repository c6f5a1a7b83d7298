using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Culls the grid nodes and ropes above the screen and lists them in PhysicsCullingModel,
    /// sorted by their spawn y.
    /// </summary>
    public class InitializeCullingCommand : BaseCommand
    {
        public void Execute()
        {
            throw new NotImplementedException("J23");
        }
    }
}
