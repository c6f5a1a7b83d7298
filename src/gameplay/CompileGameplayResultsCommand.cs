using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The results of the level played so far: objective, shots, score, gathered resources and
    /// rewards.
    /// </summary>
    public class CompileGameplayResultsCommand : BaseCommand
    {
        public GameplayResultsParameters Execute()
        {
            throw new NotImplementedException("J28");
        }
    }
}
