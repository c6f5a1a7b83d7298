// Stands in for the Alsanor server's remote config (Alsanor.Services.SBS.RemoteConfig): each environment's config is a file in the sbs folder of the save folder that starts as a copy of StreamingAssets/RemoteConfig.json; it is served as config name -> JSON text.
using System.Collections.Generic;
using System.IO;
using Promises;
using UnityEngine;

namespace Alsanor.Services
{
    public static partial class SBS
    {
        public static class RemoteConfig
        {
            /// <summary>Fulfilled before this returns.</summary>
            public static Promise<Dictionary<string, string>> FetchAsync(string environmentId)
            {
                string path = SbsFiles.PathOf("remote_config_" + environmentId + ".json");
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.Copy(Path.Combine(Application.streamingAssetsPath, "RemoteConfig.json"), path);
                }
                var values = new Dictionary<string, string>();
                LitJson.JsonData data = LitJson.JsonMapper.ToObject(File.ReadAllText(path));
                foreach (string key in data.Keys)
                {
                    values[key] = data[key].ToJson();
                }
                Debug.Log("SBS: remote config fetched for " + environmentId);
                var promise = new Promise<Dictionary<string, string>>();
                promise.Fulfill(values);
                return promise;
            }
        }
    }
}
