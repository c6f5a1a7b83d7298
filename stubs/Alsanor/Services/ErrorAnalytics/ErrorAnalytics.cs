// Stands in for the Alsanor SDK error reporting (Alsanor.Services.ErrorAnalytics): records and logs what it is given, and turns logged errors and exceptions into reports for the callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.Services.ErrorAnalytics
{
    public static class ErrorAnalytics
    {
        /// <summary>
        /// What was called, in order, for tests and logs: "Init ...", "NotifyStart", "UpdateSbsInfo ...".
        /// </summary>
        public static readonly List<string> calls = new List<string>();

        /// <summary>
        /// The reports made since Init, the latest maxReports of them.
        /// </summary>
        public static readonly List<ParsedException> reports = new List<ParsedException>();

        private static Action<ParsedException> _exceptionCallback;
        private static IParsedExceptionUpdater _parsedExceptionUpdater;
        private static int _maxReports;
        private static bool _isHooked;
        private static bool _isReporting;

        public static int environmentId { get; private set; }
        public static string sbsDeviceId { get; private set; }
        public static string sbsUserId { get; private set; }

        public static void Init(int environmentId, int maxReports, bool verbose)
        {
            ErrorAnalytics.environmentId = environmentId;
            _maxReports = maxReports;
            reports.Clear();
            Record("Init " + environmentId + " " + maxReports + " " + verbose);
            if (!_isHooked)
            {
                Application.logMessageReceived += OnLogMessageReceived;
                _isHooked = true;
            }
        }

        public static void SetExceptionCallback(Action<ParsedException> callback)
        {
            _exceptionCallback = callback;
        }

        public static void SetParsedExceptionUpdater(IParsedExceptionUpdater updater)
        {
            _parsedExceptionUpdater = updater;
        }

        public static void NotifyStart()
        {
            Record("NotifyStart");
        }

        public static void UpdateSbsInfo(string deviceId, string userId)
        {
            sbsDeviceId = deviceId;
            sbsUserId = userId;
            Record("UpdateSbsInfo " + deviceId + " " + userId);
        }

        private static void Record(string call)
        {
            calls.Add(call);
            Debug.Log("ErrorAnalytics: " + call);
        }

        private static void OnLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            // A report's own handling may log errors again; those are not reported a second time.
            if ((type != LogType.Error && type != LogType.Exception) || _isReporting)
            {
                return;
            }
            _isReporting = true;
            try
            {
                Report(Parse(condition, stackTrace, type));
            }
            finally
            {
                _isReporting = false;
            }
        }

        /// <summary>
        /// An exception is logged as "Class: message"; a plain error has its log type as class.
        /// </summary>
        private static ParsedException Parse(string condition, string stackTrace, LogType type)
        {
            var parsed = new ParsedException
            {
                errorClass = type.ToString(),
                errorMessage = condition ?? string.Empty,
                stackTrace = stackTrace ?? string.Empty,
                meta = new Dictionary<string, object>()
            };
            int separator = parsed.errorMessage.IndexOf(": ", StringComparison.Ordinal);
            if (type == LogType.Exception && separator > 0)
            {
                parsed.errorClass = parsed.errorMessage.Substring(0, separator);
                parsed.errorMessage = parsed.errorMessage.Substring(separator + 2);
            }
            return parsed;
        }

        private static void Report(ParsedException parsed)
        {
            if (_parsedExceptionUpdater != null)
            {
                _parsedExceptionUpdater.UpdateParsedException(parsed);
            }
            reports.Add(parsed);
            if (reports.Count > _maxReports)
            {
                reports.RemoveAt(0);
            }
            Debug.Log("ErrorAnalytics: report " + parsed.errorClass + " " + parsed.errorMessage);
            if (_exceptionCallback != null)
            {
                _exceptionCallback(parsed);
            }
        }
    }
}
