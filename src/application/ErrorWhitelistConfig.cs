/*
 * Decides whether a parsed exception is whitelisted. It is allowed if its class equals an allowed
 * class, its message equals an allowed message, or its stack trace contains an allowed substring.
 * The checks run in that order and stop at the first match.
 */
using System.Collections.Generic;
using Alsanor.Services.ErrorAnalytics;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class ErrorWhitelistConfig : IConfig
    {
        public List<string> allowedErrorClasses = new List<string>();
        public List<string> allowedErrorMessages = new List<string>();
        public List<string> allowedSubstringsInStacktrace = new List<string>();

        public bool IsErrorWhitelisted(ParsedException exception)
        {
            return IsAllowedErrorClass(exception.errorClass) || IsAllowedErrorMessage(exception.errorMessage) || IsAllowedStackTrace(exception.stackTrace);
        }

        private bool IsAllowedErrorClass(string errorClass)
        {
            foreach (string allowedClass in allowedErrorClasses)
            {
                // String equality is exact and case-sensitive.
                if (errorClass == allowedClass)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsAllowedErrorMessage(string errorMessage)
        {
            foreach (string allowedMessage in allowedErrorMessages)
            {
                if (errorMessage == allowedMessage)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsAllowedStackTrace(string stackTrace)
        {
            foreach (string allowedString in allowedSubstringsInStacktrace)
            {
                // Case-sensitive substring test; an empty string in the list matches any stack
                // trace. The stack trace must be non-null whenever this list has entries.
                if (stackTrace.Contains(allowedString))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
