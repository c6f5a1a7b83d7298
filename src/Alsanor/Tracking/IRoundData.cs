/*
 * Gives a read-only view of the current round and the running round counters, for code that tracks
 * rounds.
 */
using System;

namespace Alsanor.Tracking
{
    public interface IRoundData
    {
        
        DateTime lastRoundSessionStart
        {
            get;
        }

        /// <summary>
        /// The type carries no unit for roundDuration, so the implementation decides what one unit
        /// means.
        /// </summary>
        double roundDuration
        {
            get;
        }
        
        
        string roundId
        {
            get;
        }
        
        int level
        {
            get;
        }
        
        string levelName
        {
            get;
        }
        
        /// <summary>
        /// Played, lost and won totals are separate properties. Nothing here forces played to equal
        /// lost plus won.
        /// </summary>
        int playedRoundsInTotal
        {
            get;
        }
        
        int lostRoundsInTotal
        {
            get;
        }
        
        int wonRoundsInTotal
        {
            get;
        }
    }
}
