using System;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opened on a tap on an unbuilt factory site.
    /// </summary>
    public class BuildFactoryDialogRoot : BaseBuildDialogRoot
    {
        public override void Configure(NodePath nodePath)
        {
            throw new NotImplementedException("J12");
        }
    }
}
