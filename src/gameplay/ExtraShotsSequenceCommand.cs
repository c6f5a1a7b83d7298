using System;
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Offers the extra-shots packages when the shots run out.
    /// </summary>
    public class ExtraShotsSequenceCommand : AsyncCommand
    {
        public bool ShouldRestartDueToObjectiveComplete { get; private set; }
        public bool HasPurchased { get; private set; }

        protected override IEnumerator Run()
        {
            throw new NotImplementedException("J27");
        }
    }
}
