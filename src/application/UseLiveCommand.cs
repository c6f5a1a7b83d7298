using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Spends one life, given the current UTC time.
    /// </summary>
    public class UseLiveCommand : BaseCommand
    {
        public void Execute(DateTime utcNow)
        {
            throw new NotImplementedException("J30");
        }
    }
}
