using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of the overlay that tells the player the level overview can be skipped.
    /// </summary>
    public class GameplayScrollSkipDialogRoot : SceneRoot
    {
        public void Show()
        {
            throw new NotImplementedException("J21");
        }

        public void Hide()
        {
            throw new NotImplementedException("J21");
        }
    }
}
