using System;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class RateMeHistory
    {
        public bool forceTrigger;
        public bool neverShowAgain;
        public bool didNotLikeCurrentVersion;
        public DateTime lastShowedAt = LocalHistorySerialized.Constants.INVALID_TIMESTAMP;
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

        public bool ShouldRateMeBeConsideredUpdate()
        {
            throw new NotImplementedException("J18");
        }

        public void OnShowRateMe()
        {
            throw new NotImplementedException("J18");
        }
    }
}
