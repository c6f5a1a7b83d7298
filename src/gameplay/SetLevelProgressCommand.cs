using System;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Stores the progress of a level in the player's progress.
    /// </summary>
    public class SetLevelProgressCommand : BaseCommand
    {
        public void Execute(NodePath nodePath, LevelProgress levelProgress)
        {
            throw new NotImplementedException("J28");
        }
    }
}
