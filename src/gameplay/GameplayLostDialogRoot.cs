using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Dialog shown when a level is lost; the player quits to the city or restarts.
    /// </summary>
    public class GameplayLostDialogRoot : AnimatedModalSceneRoot<GameplayLostDialogRoot.UserAction>
    {
        public enum UserAction
        {
            Quit,
            Restart
        }

        public void Configure(GameplayResultsParameters results)
        {
            throw new NotImplementedException("J28");
        }
    }
}
