// Stands in for the social networks' servers: the local player, friends and ad reward, read from social.json in the save folder (written with a plain local player when missing).
using System.Collections.Generic;
using System.IO;

namespace Facebook.Unity
{
    internal class LocalSocialSettings
    {
        private const string FILE_NAME = "social.json";

        public LocalFacebookUser facebook = new LocalFacebookUser { id = "1", first_name = "Player" };
        public LocalPlayer googlePlay = new LocalPlayer { id = "g1", name = "Player" };
        public LocalVideoReward videoReward = new LocalVideoReward { currencyId = "lives", currencyName = "lives", amount = 1 };

        public static LocalSocialSettings Load()
        {
            string path = Path.Combine(UnityEngine.Application.persistentDataPath, FILE_NAME);
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, LitJson.JsonMapper.ToJson(new LocalSocialSettings()));
            }
            return Alsanor.LitJSON.JsonMapper.ToObject<LocalSocialSettings>(File.ReadAllText(path));
        }

        public static bool ReadFlag(string name)
        {
            return File.Exists(FlagPath(name));
        }

        public static void WriteFlag(string name, bool isSet)
        {
            string path = FlagPath(name);
            if (isSet)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, string.Empty);
            }
            else if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static string FlagPath(string name)
        {
            return Path.Combine(UnityEngine.Application.persistentDataPath, "social_" + name);
        }
    }

    internal class LocalFacebookUser
    {
        public string id;
        public string first_name;
        public List<LocalFacebookUser> friends = new List<LocalFacebookUser>();
    }

    internal class LocalPlayer
    {
        public string id;
        public string name;
    }

    internal class LocalVideoReward
    {
        public string currencyId;
        public string currencyName;
        public int amount;
    }
}
