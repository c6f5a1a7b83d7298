/*
 * Tracks one objective's type, goal and progress; it is complete once progress reaches or passes
 * the goal.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectivesModel
    {
        public ObjectiveType objectiveType;
        public int goal;
        public int progress;

        public bool IsComplete
        {
            get { return progress >= goal; }
        }
    }
}
