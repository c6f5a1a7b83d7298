/*
 * Decides whether the rate prompt may be shown by running the eligibility checks once in the
 * constructor and recording a tag for each check that fails. Results are read afterwards:
 * AreConditionsSatisfied is true when no tag was recorded, and FailureString joins the tags with
 * commas, such as "minLevel,time". When the local history forces the prompt, no check runs and the
 * conditions count as satisfied. The checks read thresholds from the config, the local history and
 * user progress, and write only to failedConditions.
 */
using System.Collections.Generic;
using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class RateMeConditionsCalculator
    {
        /// <summary>
        /// Each tag is recorded in failedConditions by the check it belongs to.
        /// </summary>
        public static readonly String NOT_ENABLED = "notEnabled";
        public static readonly String NEVER = "never";
        public static readonly String DID_NOT_LIKE_CURRENT_VERSION = "didNotLikeCurrentV";
        public static readonly String RECENT_CRASH = "recentCrash";
        public static readonly String MIN_LEVEL = "minLevel";
        public static readonly String MIN_ROUNDS = "minRounds";
        public static readonly String TIME = "time";

        RateMeConditions _rateMeConfig;
        LocalHistorySerialized _localHistory;
        UserProgress _progress;
        public readonly List<string> failedConditions = new List<string>();

        public RateMeConditionsCalculator(
            RateMeConditions rateMeConfig,
            LocalHistorySerialized localHistory,
            UserProgress progress
        )
        {
            _rateMeConfig = rateMeConfig;
            _localHistory = localHistory;
            _progress = progress;
            // Every check runs, so each failing reason is collected, not just the first one.
            if (!_localHistory.rateMe.forceTrigger)
            {
                CheckIsEnabled();
                CheckNotNeverShow();
                CheckDidNotDislikeCurrentVersion();
                CheckNoRecentCrash();
                CheckMinLevel();
                CheckMinRoundsInSession();
                CheckTimeElapsed();
            }
        }

        public bool AreConditionsSatisfied
        {
            get
            {
                return failedConditions.Count == 0;
            }
        }

        public String FailureString
        {
            get
            {
                // Returns an empty string when every condition passed.
                return String.Join(",", failedConditions.ToArray());
            }
        }

        private void Fail(String failedCondition)
        {
            failedConditions.Add(failedCondition);
        }

        private void CheckIsEnabled()
        {
            if (!_rateMeConfig.isEnabled)
            {
                Fail(NOT_ENABLED);
            }
        }

        private void CheckNotNeverShow()
        {
            if (_localHistory.rateMe.neverShowAgain)
            {
                Fail(NEVER);
            }
        }

        private void CheckDidNotDislikeCurrentVersion()
        {
            bool didNotLikeCurrentVersion = _localHistory.rateMe.didNotLikeCurrentVersion;
            if (didNotLikeCurrentVersion)
            {
                Fail(DID_NOT_LIKE_CURRENT_VERSION);
            }
        }

        private void CheckNoRecentCrash()
        {
            // A value of -1 passes whatever the configured minimum is. Otherwise enough sessions
            // must have passed since the last crash; with a minimum of 3, a count of 3 or more
            // passes.
            bool noRecentCrash = _localHistory.sessionsSinceLastCrash == -1 || _localHistory.sessionsSinceLastCrash >= _rateMeConfig.minSessionsWithoutCrash;
            if (!noRecentCrash)
            {
                Fail(RECENT_CRASH);
            }
        }

        private void CheckMinLevel()
        {
            bool minLevelReached = false;

            // Requires the configured city to be unlocked and, in that city, the given main-branch
            // level to be beaten up to at least the configured tier. For example, with minCity 2,
            // level 5 and tier 1, the check passes once city 2 is unlocked and level 5 on branch 1
            // has a beaten tier.
            bool cityReached = _progress.worldProgress.citiesUnlocked >= _rateMeConfig.minCity;
            if (cityReached)
            {
                CityProgress cityProgress = _progress.GetCityProgress(_rateMeConfig.minCity);
                NodePath nodePath = new NodePath(_rateMeConfig.minCity, 1, _rateMeConfig.minLevelOnMainInCity);
                // Missing city or level progress leaves the check failed instead of throwing.
                LevelProgress levelProgress = cityProgress == null ? null : cityProgress.GetLevelProgress(nodePath);
                if (levelProgress != null && levelProgress.highestBeatenTier >= _rateMeConfig.minTierOnLevel)
                {
                    minLevelReached = true;
                }
            }

            if (!minLevelReached)
            {
                Fail(MIN_LEVEL);
            }
        }

        private void CheckMinRoundsInSession()
        {
            bool minRoundInSessionReached = _localHistory.roundsInCurrentSession >= _rateMeConfig.minRoundsInSession;
            if (!minRoundInSessionReached)
            {
                Fail(MIN_ROUNDS);
            }
        }

        private void CheckTimeElapsed()
        {
            bool timeElapsed = false;
            // A prompt never shown before passes. Otherwise the UTC hours since the last display
            // are compared; for example, 30 hours elapsed with a 24-hour minimum passes.
            if (_localHistory.rateMe.lastShowedAt == LocalHistorySerialized.Constants.INVALID_TIMESTAMP)
            {
                timeElapsed = true;
            }
            else
            {
                DateTime currentTime = DateTime.UtcNow;
                double elapsedHours = currentTime.Subtract(_localHistory.rateMe.lastShowedAt).TotalHours;
                timeElapsed = elapsedHours >= _rateMeConfig.minHoursBetweenDisplay;
            }
            if (!timeElapsed)
            {
                Fail(TIME);
            }
        }
    }
}
