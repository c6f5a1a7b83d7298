using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// An amount of one boost type, as given by a trader or a transaction.
    /// </summary>
    [Serializable]
    public class Boost
    {
        public BoostType boostType;
        public int amount;

        public static int GetNumberOfBoostInAList(List<Boost> boosts, BoostType boostType)
        {
            int count = 0;
            foreach (Boost boost in boosts)
            {
                if (boost.boostType == boostType)
                {
                    count += boost.amount;
                }
            }
            return count;
        }
    }
}
