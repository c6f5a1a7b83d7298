using System;
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ShowObjectiveCompleteAnimationCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new NotImplementedException("J28");
        }
    }
}
