/*
 * Maps a companion id passed to Execute to its unlock achievement and reports it when the
 * achievements flag is on. Only the three ids in the table unlock anything; others are ignored,
 * and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{

    /// <summary>
    /// Command handling the achievement report Unlocking companion powerups
    /// </summary>
    class UnlockCompanionAchievementsCommand : BaseCommand
    {

        /// Dictionary of companions and the corresponding achievment ids
        static Dictionary<string, string> UNLOCK_COMPANION_ACHIEVEMENTS = new Dictionary<string, string>
        {
             { "PelicanGameplay", "CgkIp9ydgucOEAIQGw"},
             { "PoodleGameplay", "CgkIp9ydgucOEAIQHA"},
             { "PandaGameplay", "CgkIp9ydgucOEAIQHQ"}
        };

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public IAchievementsService achievementService { private get; set; }

        [Inject]
        public FeatureFlags _featureFlags { private get; set; }

        public void Execute(string companionId)
        {
            // A null or empty id is ignored before any lookup. A null key passed to ContainsKey
            // would otherwise throw.
            if (_featureFlags.achievements && !string.IsNullOrEmpty(companionId))
            {
                try
                {
                    UnlockCompanionAchievements(companionId);
                }
                catch (Exception exception)
                {
                    SBDebug.LogError(exception);
                }
            }
        }

        private void UnlockCompanionAchievements(string companionId)
        {
            // Matching is exact and case-sensitive, so "pelicangameplay" would not unlock.
            if(UNLOCK_COMPANION_ACHIEVEMENTS.ContainsKey(companionId))
            {
                achievementService.Unlock(UNLOCK_COMPANION_ACHIEVEMENTS[companionId]);
            }
        }
    }
}
