using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The situation an on-demand tutorial is checked against. missingResourceTypes is filled in
    /// by the check.
    /// </summary>
    public class OnDemandTutorialContext
    {
        public bool isOpeningBuildMonumentScreen;
        public NodePath nodePath;
        public List<Resource.Type> missingResourceTypes;
    }
}
