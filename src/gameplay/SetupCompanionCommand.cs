using System;
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets up the companion chosen for the level.
    /// </summary>
    public class SetupCompanionCommand : BaseAsyncCommand
    {
        public Coroutine ExecuteAsync(LevelConfig levelConfig, string companionId)
        {
            return StartCoroutine(Run(levelConfig, companionId));
        }

        private IEnumerator Run(LevelConfig levelConfig, string companionId)
        {
            throw new NotImplementedException("J21");
        }
    }
}
