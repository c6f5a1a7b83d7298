using System;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Dialog that shows the level's objective before play starts.
    /// </summary>
    public class GameplayObjectiveDialogRoot : AnimatedModalSceneRoot
    {
        public void ShowLevelObjective(LevelConfig levelConfig)
        {
            throw new NotImplementedException("J21");
        }
    }
}
