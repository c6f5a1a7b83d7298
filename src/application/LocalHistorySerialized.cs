/*
 * Stores what one device remembers between sessions: rate-me prompt state, crash and session
 * counters, rounds played, last level, dollars spent and error flags. OnCrash and OnStartSession
 * drive the crash counter together, while OnShowRateMe writes the time and version that
 * ShouldRateMeBeConsideredUpdate later compares.
 */
using System;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class RateMeHistory
    {
        public bool forceTrigger;
        public bool neverShowAgain;
        public bool didNotLikeCurrentVersion;
        /// <summary>
        /// Left at INVALID_TIMESTAMP until the prompt is first shown, which keeps
        /// ShouldRateMeBeConsideredUpdate false for a fresh history.
        /// </summary>
        public DateTime lastShowedAt = LocalHistorySerialized.Constants.INVALID_TIMESTAMP;
        public string lastShowedVersion;
    }

    /// <summary>
    /// What this device remembers across sessions. sessionsSinceLastCrash is -1 until the first
    /// crash.
    /// </summary>
    [Serializable]
    public class LocalHistorySerialized
    {
        public static class Constants
        {
            public static readonly DateTime INVALID_TIMESTAMP = DateTime.MinValue;
        }

        public RateMeHistory rateMe = new RateMeHistory();
        public int sessionsSinceLastCrash = -1;
        public int roundsInCurrentSession;
        public string lastPlayedLevelId;
        public float amountOfDollarsSpent;
        public bool wasFirstLoginRejected;
        public bool isInSafeModeAfterError;

        public void OnStartSession()
        {
            // Counting starts only after a crash: -1 stays -1, while after OnCrash sets 0, three
            // session starts give 1, 2, 3.
            if (sessionsSinceLastCrash >= 0)
            {
                sessionsSinceLastCrash++;
            }
            roundsInCurrentSession = 0;
        }

        public void OnCrash()
        {
            sessionsSinceLastCrash = 0;
        }

        public void AddAmountOfDollarsSpent(float amount)
        {
            amountOfDollarsSpent += amount;
        }

        /// <summary>
        /// An update when the prompt was last shown in an earlier version of the game.
        /// </summary>
        public bool ShouldRateMeBeConsideredUpdate()
        {
            // Versions are compared as strings, so any different version counts, not only a newer
            // one.
            return rateMe.lastShowedAt != Constants.INVALID_TIMESTAMP && rateMe.lastShowedVersion != Versioning.Version.Load().ToString();
        }

        /// <summary>
        /// A forced prompt shows once.
        /// </summary>
        public void OnShowRateMe()
        {
            rateMe.forceTrigger = false;
            rateMe.lastShowedAt = DateTime.UtcNow;
            rateMe.lastShowedVersion = Versioning.Version.Load().ToString();
        }
    }
}
