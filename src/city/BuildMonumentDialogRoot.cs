using System;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Lists a monument's build price against the resources held; builds it, or shows where the
    /// missing resources are won.
    /// </summary>
    public class BuildMonumentDialogRoot : BaseBuildDialogRoot
    {
        public ResourceListPanel buildPanelResourceList;
        public Button showMeButton;

        public override void Configure(NodePath nodePath)
        {
            throw new NotImplementedException("J13");
        }
    }
}
