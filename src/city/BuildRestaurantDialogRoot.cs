using System;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opened on a tap on an unbuilt restaurant whose builders are all collected.
    /// </summary>
    public class BuildRestaurantDialogRoot : BaseBuildDialogRoot
    {
        public override void Configure(NodePath nodePath)
        {
            throw new NotImplementedException("J14");
        }
    }
}
