using System.Collections.Generic;
using System.Reflection;
using Alsanor.LitJSON;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Debug settings kept in PlayerPrefs. Get and Set address the public fields by name, so
    /// Set("tutorialsToIgnore", list) and Instance.tutorialsToIgnore are the same value. Feature
    /// flag overrides are kept per flag name; a flag without one follows the remote config.
    /// </summary>
    public class DebugOptions
    {
        private const string PLAYER_PREFS_KEY = "DEBUG_OPTIONS";

        private static DebugOptions _instance;

        public List<string> tutorialsToIgnore = new List<string>();
        public bool dontUseLives;
        public Dictionary<string, FeatureFlagOverrideValue> featureFlagOverrides = new Dictionary<string, FeatureFlagOverrideValue>();

        public static DebugOptions Instance
        {
            get
            {
                if (_instance == null)
                {
                    string json = PlayerPrefs.GetString(PLAYER_PREFS_KEY, string.Empty);
                    _instance = string.IsNullOrEmpty(json) ? new DebugOptions() : JsonMapper.ToObject<DebugOptions>(json);
                }
                return _instance;
            }
        }

        public static FeatureFlagOverrideValue GetFeatureFlagOverride(string key)
        {
            FeatureFlagOverrideValue value;
            if (!Instance.featureFlagOverrides.TryGetValue(key, out value))
            {
                value = FeatureFlagOverrideValue.FollowRemote;
            }
            return value;
        }

        public static void SetFeatureFlagOverride(string key, FeatureFlagOverrideValue value)
        {
            Instance.featureFlagOverrides[key] = value;
            Save();
        }

        public static T Get<T>(string key)
        {
            return (T)GetField(key).GetValue(Instance);
        }

        public static void Set(string key, object value)
        {
            GetField(key).SetValue(Instance, value);
            Save();
        }

        /// <summary>
        /// Fails early when a scene binds a control to an option that does not exist.
        /// </summary>
        public static void EnsureHas(string key)
        {
            GetField(key);
        }

        private static FieldInfo GetField(string key)
        {
            FieldInfo field = typeof(DebugOptions).GetField(key, BindingFlags.Public | BindingFlags.Instance);
            if (field == null)
            {
                throw new System.ArgumentException("No debug option named " + key);
            }
            return field;
        }

        private static void Save()
        {
            // The fields one by one: the mapper would also follow the static Instance property.
            var fields = new Dictionary<string, object>();
            foreach (FieldInfo field in typeof(DebugOptions).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                fields[field.Name] = field.GetValue(Instance);
            }
            PlayerPrefs.SetString(PLAYER_PREFS_KEY, JsonMapper.ToJson(fields));
            PlayerPrefs.Save();
        }
    }
}
