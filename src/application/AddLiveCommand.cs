using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Adds one life, given the current UTC time.
    /// </summary>
    public class AddLiveCommand : BaseCommand
    {
        public void Execute(DateTime utcNow)
        {
            throw new NotImplementedException("J30");
        }
    }
}
