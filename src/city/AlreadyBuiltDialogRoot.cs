using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Shown on a tap on a built monument, restaurant or roadblock.
    /// </summary>
    public class AlreadyBuiltDialogRoot : AnimatedModalSceneRoot
    {
        public void Configure(NodePath nodePath)
        {
            throw new NotImplementedException("J13");
        }
    }
}
