using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireObjectiveModel
    {
        /// <summary>
        /// Rooms from the bottom up; the front room is the one being lit.
        /// </summary>
        public Queue<FireObjectiveRoom> roomsQueue = new Queue<FireObjectiveRoom>();
        public BubbleData bubbleOnFire;
        public bool isFireballOnFire;
    }
}
