using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Hides the loading screen once the new scene is ready.
    /// </summary>
    public class HideLoadingScreenCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new System.NotImplementedException("J2");
        }
    }
}
