/*
 * Reads local_history.json from the persistent data path into one cached object. Callers change
 * that object, then call Save to write the whole object back as JSON.
 */
using System.IO;
using Alsanor.LitJSON;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The device's local history, loaded on first use and written by Save.
    /// </summary>
    public static class LocalHistory
    {
        private static LocalHistorySerialized _instance;

        public static LocalHistorySerialized Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The file is read only once; later changes to the file are not read again.
                    _instance = Load();
                }
                return _instance;
            }
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "local_history.json"); }
        }

        public static void Save()
        {
            // Save goes through Instance, so saving before any read first loads the file or
            // creates a new history.
            File.WriteAllText(FilePath, JsonMapper.ToJson(Instance));
        }

        private static LocalHistorySerialized Load()
        {
            // A missing file gives a default history, and nothing is written until Save is called.
            return File.Exists(FilePath) ? JsonMapper.ToObject<LocalHistorySerialized>(File.ReadAllText(FilePath)) : new LocalHistorySerialized();
        }
    }
}
