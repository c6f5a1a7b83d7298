using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The torches below one delimiter and above the previous one. The room is complete when all
    /// of them are lit.
    /// </summary>
    public class FireObjectiveRoom
    {
        public FireObjectiveDelimiterData delimiter;
        public List<FireObjectiveFlammableData> flammables = new List<FireObjectiveFlammableData>();
    }
}
