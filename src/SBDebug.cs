using System;
using UnityEngine;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// The game's log. Breadcrumbs trace the flow before an error; a logged error goes to the
    /// Unity log, where error capture picks it up.
    /// </summary>
    public static class SBDebug
    {
        public static void AddBreadcrumb(string breadcrumb)
        {
            Debug.Log("[Breadcrumb] " + breadcrumb);
        }

        public static void LogWarning(string message, object context = null)
        {
            Debug.LogWarning(Compose(message, context));
        }

        public static void LogError(string message, object context = null)
        {
            Debug.LogError(Compose(message, context));
        }

        public static void LogError(Exception exception)
        {
            Debug.LogException(exception);
        }

        private static string Compose(string message, object context)
        {
            return context == null ? message : message + " " + context;
        }
    }
}
