using System;
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Ends once no boost and no power-up is still at work.
    /// </summary>
    public class WaitForBoostsAndPowerupsCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new NotImplementedException("J28");
        }
    }
}
