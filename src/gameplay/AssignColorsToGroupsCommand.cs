using System;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Gives each colour group of the level a bubble colour for this play, in BubbleColorModel.
    /// </summary>
    public class AssignColorsToGroupsCommand : BaseCommand
    {
        public void Execute(ResourceRewards resourceRewards)
        {
            throw new NotImplementedException("J21");
        }
    }
}
