// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: calls go to the active platform; the default one records the achievement progress reported to it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ShowAchievementsUI();
    }

    /// <summary>The device's own platform: keeps the highest progress reported per achievement.</summary>
    public class Local : ISocialPlatform
    {
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public int AchievementsUIShown { get; private set; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Achievements.TryGetValue(achievementID, out double known);
            Achievements[achievementID] = Math.Max(known, progress);
            Debug.Log("Social: achievement " + achievementID + " at " + progress);
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI()
        {
            AchievementsUIShown++;
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}
