/*
 * Lists the pigeon houses in play and finds the one whose behaviour sits lowest in world space.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class PigeonHouseModel
    {
        public List<PigeonHouseData> pigeonHouses = new List<PigeonHouseData>();

        /// <summary>
        /// The house placed lowest in the level, or null when none is left.
        /// </summary>
        public PigeonHouseData LowestPigeonHouse
        {
            get
            {
                PigeonHouseData lowest = null;
                float lowestY = float.MaxValue;
                foreach (PigeonHouseData house in pigeonHouses)
                {
                    // Reads each house's behaviour position, so every listed house needs an
                    // attached behaviour. On equal heights the earlier house in the list is kept.
                    float y = house.Behaviour.transform.position.y;
                    if (y < lowestY)
                    {
                        lowestY = y;
                        lowest = house;
                    }
                }
                return lowest;
            }
        }
    }
}
