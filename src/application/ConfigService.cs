using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alsanor.LitJSON;
using Alsanor.Services;
using Promises;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Serves the configs, one instance per config class. Init loads the defaults; the remote
    /// values replace them once fetched. The time of the last successful fetch is shared by all
    /// instances, so a restart can clear it.
    /// </summary>
    public class ConfigService
    {
        private static DateTime _lastSuccessfulFetchTime = DateTime.MinValue;

        private readonly Dictionary<Type, IConfig> _configs = new Dictionary<Type, IConfig>();
        private bool _isSetup;

        private static readonly TimeSpan FETCH_INTERVAL = TimeSpan.FromMinutes(10);

        private string _environmentId;

        public void Init()
        {
            foreach (Type type in typeof(IConfig).Assembly.GetTypes().Where(t => typeof(IConfig).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
            {
                _configs[type] = (IConfig)Activator.CreateInstance(type);
            }
            _isSetup = true;
        }

        /// <summary>
        /// Another environment's config is fetched at the next Fetch, however recent the last one.
        /// </summary>
        public void SwitchEnvironment(string environmentId)
        {
            if (_environmentId != environmentId)
            {
                _environmentId = environmentId;
                ResetSuccessfulFetchTime();
            }
        }

        /// <summary>
        /// Skipped while the last successful fetch is recent. A config missing from the answer keeps
        /// its values, and a field missing from a config takes the class default.
        /// </summary>
        public IEnumerator Fetch()
        {
            if (Alsanor.ThreadSafe.Time.UtcNow() - _lastSuccessfulFetchTime < FETCH_INTERVAL)
            {
                yield break;
            }
            Promise<Dictionary<string, string>> promise = SBS.RemoteConfig.FetchAsync(_environmentId);
            while (promise.state == PromiseState.Pending)
            {
                yield return null;
            }
            promise.OnFulfilled += Apply;
            promise.OnFailed += error => SBDebug.LogWarning("Remote config fetch failed: " + error.Message);
        }

        private void Apply(Dictionary<string, string> values)
        {
            foreach (Type type in _configs.Keys.ToList())
            {
                string json;
                if (values.TryGetValue(type.Name, out json))
                {
                    _configs[type] = (IConfig)JsonMapper.ToObject(json, type);
                }
            }
            _lastSuccessfulFetchTime = Alsanor.ThreadSafe.Time.UtcNow();
        }

        public bool IsSetup()
        {
            return _isSetup;
        }

        public T GetConfig<T>() where T : IConfig
        {
            return (T)_configs[typeof(T)];
        }

        public static void ResetSuccessfulFetchTime()
        {
            _lastSuccessfulFetchTime = DateTime.MinValue;
        }
    }
}
