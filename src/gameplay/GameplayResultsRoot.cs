using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Dialog with the results of a won level.
    /// </summary>
    public class GameplayResultsRoot : AnimatedModalSceneRoot
    {
        public void Configure(GameplayResultsParameters results)
        {
            throw new NotImplementedException("J28");
        }
    }
}
