using System;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opened on a tap on a roadblock that is not cleared yet.
    /// </summary>
    public class BuildRoadblockDialogRoot : BaseBuildDialogRoot
    {
        public override void Configure(NodePath nodePath)
        {
            throw new NotImplementedException("J14");
        }
    }
}
