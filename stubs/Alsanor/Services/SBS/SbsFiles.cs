// Stands in for the Alsanor SBS server's storage: JSON files in the sbs folder of the save folder.
using System.IO;

namespace Alsanor.Services
{
    internal static class SbsFiles
    {
        public static string PathOf(string name)
        {
            return Path.Combine(UnityEngine.Application.persistentDataPath, "sbs", name);
        }

        public static T Read<T>(string name) where T : new()
        {
            string path = PathOf(name);
            return File.Exists(path) ? LitJSON.JsonMapper.ToObject<T>(File.ReadAllText(path)) : new T();
        }

        public static void Write(string name, object value)
        {
            string path = PathOf(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, LitJSON.JsonMapper.ToJson(value));
        }
    }
}
