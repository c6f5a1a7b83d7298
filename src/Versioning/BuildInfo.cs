using System;
using UnityEngine;
using Alsanor.LitJSON;

namespace Versioning
{
    /// <summary>
    /// Build metadata read from a JSON text resource. When the resource is missing, every field
    /// keeps its default value.
    /// </summary>
    public struct BuildInfo
    {
        /// <summary>
        /// If changed remember to change name in Assets/CI/BuildProject.csm
        /// </summary>
        private const string FILE_NAME = "Config/BuildInfo";

        public string bundleIdentifer;
        public int androidVersionCode;
        public string iOSBuildNumber;
        public string googleAnalyticsId;
        public string resolutionOfBundledContent;
        public DateTime buildDate;

        public static BuildInfo Load()
        {
            // Resources.Load returns null when no asset exists at this path.
            var textOrNil = Resources.Load<TextAsset>(FILE_NAME);

            if (textOrNil == null)
            {
                // Callers recognise this case because bundleIdentifer is null, as AsInfoString
                // checks.
                return default(BuildInfo);
            }
            

            return JsonMapper.ToObject<BuildInfo>(textOrNil.text);
        }

        /// <summary>
        /// Sadly we can't currently save data to file, as read-only resources need to
        /// be loaded via WWW. Therefore this method is currently unused.
        /// </summary>
        /// <param name="buildInfo"></param>
        public static void Save(BuildInfo buildInfo)
        {
        }

        public static string AsInfoString()
        {
            var loadedBuildInfo = Load();

            var infoString = string.Empty;

            if (loadedBuildInfo.bundleIdentifer == null)
            {
                infoString = "No valid build info";
            }
            else
            {
                infoString = loadedBuildInfo.bundleIdentifer + "\n" + AsPlayerInfoString();
            }
            return infoString;
        }

        public static string AsPlayerInfoString()
        {
            var buildInfo = Load();

            string versionNumberString = string.Empty;
            // Without an iOS build number, the text shows the version, the Android version code
            // and the bundled content resolution, e.g. "1.2.3\n(45-hd)".
            if (string.IsNullOrEmpty(buildInfo.iOSBuildNumber))
            {
                // if we dont have an iOS build number we try to display the sharded resource verison
                versionNumberString =
                    string.Format("{0}\n({1}-{2})", Version.Load().ToString(), buildInfo.androidVersionCode.ToString(),
                    buildInfo.resolutionOfBundledContent);
            }
            else
            {
                versionNumberString = buildInfo.iOSBuildNumber;
            }

            return string.Format("{0}\n{1}", versionNumberString, buildInfo.buildDate);
        }
    }
}
