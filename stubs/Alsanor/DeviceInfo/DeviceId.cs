// Stands in for the Alsanor SDK device id (Alsanor.DeviceInfo.DeviceId): a numeric id made once per save folder and kept in a file there.
using System;
using System.IO;

namespace Alsanor.DeviceInfo
{
    public static class DeviceId
    {
        private const string FILE_NAME = "alsanor_device_id";

        public static string uniqueIdentifier
        {
            get
            {
                string path = Path.Combine(UnityEngine.Application.persistentDataPath, FILE_NAME);
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, Random.Shared.NextInt64(1, long.MaxValue).ToString());
                }
                return File.ReadAllText(path).Trim();
            }
        }
    }
}
