/*
 * Routes the result of a native achievement report back to a managed callback. The
 * CallbackReceiver component gets one string of the form "id,STATUS", parses it, and looks up a
 * callback stored under that achievement id in a shared static dictionary. A matching entry is
 * removed under the lock before it is invoked, so each stored callback runs at most once.
 * Callbacks with no matching entry are replaced by a no-op.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using alsanor.spiritbubbles;

/// <summary>
///     Helper methods to report achievements to the Game Center platform and callback for all such methods
/// </summary>
public static class IOSNativeAchievementHelper
{
    // Constants
    private const string IOS_REPORT_ACHIEVEMENT_CALLBACK_RECEIVER_NAME = "BI2NativeHelpersCallbackReceiver";
    /// <summary>
    /// This string equals the name of the handler method on CallbackReceiver below, so the two must
    /// be renamed together.
    /// </summary>
    private const string IOS_REPORT_ACHIEVEMENT_CALLBACK_METHOD_NAME = "IOSAchievementReportingFinished";
    /// <summary>
    /// Only this exact token counts as success; "ERROR" or any other text yields false.
    /// </summary>
    private const string IOS_REPORT_ACHIEVEMENT_SUCCESS = "SUCCESS";
    private const string IOS_REPORT_ACHIEVEMENT_ERROR = "ERROR";

    // Internal variable
    private static GameObject _callbackReceiver;

    // Dictonary to save callbacks for achievement reporting calls
    private static Dictionary<string, Action<bool>> _iOSAchievementReportingCallbacks = new Dictionary<string, Action<bool>>();
    /// <summary>
    /// Guards every read and removal on the callbacks dictionary.
    /// </summary>
    private static object _iOSAchievementReportingCallbacksLock = new object();

    // Static Methods-------------------------------------------------------------------------
    public static void ReportIOSAchievement(string achievementID, float percentage, Action<bool> onFinish = null)
    {}

    public class CallbackReceiver : MonoBehaviour
    {
        private static Action<bool> aol;

        //iOS callback receiving method
        private void IOSAchievementReportingFinished(string parameterString)
        {
            // Placeholder id kept when parsing fails, so the lookup below normally finds nothing
            // to invoke.
            string achievementId = "___NOT_SET___";
            bool success = false; 
            if (parameterString != null)
            {
                // Expects exactly two comma-separated parts: "a1,SUCCESS" gives id "a1" and true.
                // An id that itself contains a comma produces three parts and is rejected.
                string[] param = parameterString.Split(',');
                if (param.Length == 2)
                {
                    achievementId = param[0];
                    success = param[1] == IOS_REPORT_ACHIEVEMENT_SUCCESS;

                }
                else
                {
                    SBDebug.LogError("IOSAchievementReportingFinished received wrong amount of parameters : " + parameterString);
                }
            }
            else
            {
                SBDebug.LogError("IOSAchievementReportingFinished received null string");
            }

            // No-op default, so the call at the end is valid even when no callback was stored.
            Action<bool> action = delegate (bool b) 
            {
            };

            lock(_iOSAchievementReportingCallbacksLock)
            {
                if (_iOSAchievementReportingCallbacks.ContainsKey(achievementId))
                {
                    // The entry is removed in the same locked block that finds it, so a second
                    // result for the same id cannot run the callback again. The callback itself
                    // runs after the lock is released.
                    action = (_iOSAchievementReportingCallbacks[achievementId]);
                    _iOSAchievementReportingCallbacks.Remove(achievementId);
                }
            }

            //call the actions
            action(success);
        }
    }
}
