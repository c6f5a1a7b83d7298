/*
 * Holds the name and version strings of two SDK packages as static readonly fields, which can be
 * read at runtime without any setup.
 */
using System.Runtime.CompilerServices;

namespace Alsanor.SDK.Meta
{
    public static class Alsanor_Tracking_Unity3D
    {
        public static readonly string name = "Alsanor.Tracking.Unity3D";
        public static readonly string version = "2.16.1-prerelease";
    }

    public static class Alsanor_iCloud_Utils
    {
        public static readonly string name = "Alsanor.iCloud.Utils";
        public static readonly string version = "0.0.2";
    }
}
