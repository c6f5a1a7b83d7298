// Stands in for the Alsanor tracking SDK (Alsanor.Tracking.Tracking): records and logs each call with its parameters instead of sending it.
using System;
using System.Collections.Generic;
using Alsanor.Tracking.Parameters;
using UnityEngine;

namespace Alsanor.Tracking
{
    public static class Tracking
    {
        /// <summary>
        /// Every call made since the program started, in order, with the parameters it would have sent.
        /// </summary>
        public static readonly List<TrackedCall> sentCalls = new List<TrackedCall>();

        private static readonly List<IParameterProvider> _parameterProviders = new List<IParameterProvider>();
        private static GameObject _lifeCycleObject;

        public static Func<Dictionary<string, object>, bool> onSessionStart;
        public static Action<Dictionary<string, object>> onSessionEnd;

        public static Parameters.Environment Environment = Parameters.Environment.NotSet;
        public static string sbsUserId;
        public static string facebookUserId;

        public static string host { get; private set; }
        public static SessionTracker sessionTracker { get; private set; }
        public static BaseParameters baseParameters { get; private set; }
        public static RoundTracker roundTracker { get; private set; } = new RoundTracker();

        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        public static void Init(string host)
        {
            Tracking.host = host;
            sessionTracker = new SessionTracker(persistentDataPath);
            baseParameters = new BaseParameters(sessionTracker);
            if (_lifeCycleObject)
            {
                UnityEngine.Object.Destroy(_lifeCycleObject);
            }
            _lifeCycleObject = new GameObject("Alsanor.Tracking");
            UnityEngine.Object.DontDestroyOnLoad(_lifeCycleObject);
            _lifeCycleObject.AddComponent<TrackingLifeCycle>().receiver = sessionTracker;
            Debug.Log("Tracking: init " + host + " (" + Environment + ")");
        }

        public static void AddParameterProvider(IParameterProvider provider)
        {
            if (!_parameterProviders.Contains(provider))
            {
                _parameterProviders.Add(provider);
            }
        }

        public static void RemoveParameterProvider(IParameterProvider provider)
        {
            _parameterProviders.Remove(provider);
        }

        public static void Track(string callName, Dictionary<string, object> data)
        {
            var parameters = data == null ? new Dictionary<string, object>() : new Dictionary<string, object>(data);
            if (baseParameters != null)
            {
                baseParameters.AddParametersTo(parameters);
            }
            foreach (IParameterProvider provider in _parameterProviders.ToArray())
            {
                provider.AddParametersTo(parameters);
            }
            var call = new TrackedCall(callName, parameters);
            sentCalls.Add(call);
            Debug.Log("Tracking: " + call);
        }
    }

    public class TrackedCall
    {
        public readonly string name;
        public readonly Dictionary<string, object> parameters;

        public TrackedCall(string name, Dictionary<string, object> parameters)
        {
            this.name = name;
            this.parameters = parameters;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                parts.Add(parameter.Key + "=" + parameter.Value);
            }
            return name + " {" + string.Join(", ", parts) + "}";
        }
    }
}
