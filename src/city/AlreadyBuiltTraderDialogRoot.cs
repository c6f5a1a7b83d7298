using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Shown on a tap on a trader whose deal is done.
    /// </summary>
    public class AlreadyBuiltTraderDialogRoot : AnimatedModalSceneRoot
    {
        public void Configure(NodePath nodePath)
        {
            throw new NotImplementedException("J14");
        }
    }
}
