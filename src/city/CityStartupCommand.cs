using System;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opens the city, from the launch (no results) or from a level's results.
    /// </summary>
    public class CityStartupCommand : BaseAsyncCommand
    {
        public Coroutine ExecuteAsync(GameplayResultsParameters gameplayResultsParameters)
        {
            throw new NotImplementedException("J10");
        }
    }
}
