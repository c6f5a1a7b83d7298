using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class SetupScoreCommand : BaseCommand
    {
        public void Execute()
        {
            throw new NotImplementedException("J21");
        }
    }
}
