using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Leaves the level: back to the city with the results, or into the same level again.
    /// </summary>
    public class LeaveGameplayCommand : BaseCommand
    {
        public enum Action
        {
            GoToCity,
            Restart
        }

        public void Execute(Action action, GameplayResultsParameters results)
        {
            throw new NotImplementedException("J28");
        }
    }
}
