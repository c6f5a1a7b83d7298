using System;
using System.Collections.Generic;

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

        public void Init()
        {
            throw new NotImplementedException("J7");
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
