/*
 * Holds the balloon objective's highest height, as an integer, and its balloons.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonModel
    {
        public int currentHighestHeight;
        public List<ObjectiveBalloonData> balloons = new List<ObjectiveBalloonData>(1);
    }
}
