/*
 * Holds a major.minor.build version read from a text resource, formats it for display, and packs
 * it into one decimal integer so versions can be compared. Load parses the resource through
 * GetVersionFromString and falls back to 0.0.0 on any failure; VersionAsNumber, GetAsNumber and
 * IsLowerThan all share the packing done in GetVersionAsNumber.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Versioning
{
    public struct Version
    {
        
        /// <summary>
        /// Resource path without extension, as Resources.Load expects; VERSION_FILE_NAME_RESOURCES
        /// names the same asset by its project path.
        /// </summary>
        public const string VERSION_FILE_NAME = "Config/Version";
        public const string VERSION_FILE_NAME_RESOURCES = "Assets/Resources/Config/Version.txt";
        
        /// <summary>
        /// Decimal digits reserved for build and minor, both in the packed number and in the
        /// zero-padded strings.
        /// </summary>
        private const int BUILD_DIGITS = 3;
        private const int MINOR_DIGITS = 2;
        private const int MINIMUM_MAJOR_DIGITS = 1;
        private const int ALL_DIGITS = MINIMUM_MAJOR_DIGITS + MINOR_DIGITS + BUILD_DIGITS;

        public int major;
        public int minor;
        public int build;

        public Version(int major, int minor, int build)
        {
            this.major = major;
            this.minor = minor;
            this.build = build;
        }

        /// <summary>
        /// Accepts exactly three dot-separated digit runs with nothing before or after, so "1.2"
        /// and "v1.2.3" fail while "1.02.003" matches.
        /// </summary>
        private static Regex rexVersionNumber = new Regex(@"^(?<major>[0-9]+)\.(?<minor>[0-9]+)\.(?<build>[0-9]+)$");

        public int VersionAsNumber
        {
            get
            {
                return GetVersionAsNumber(major, minor, build);
            }
        }

        public string ToMajorMinorString()
        {
            return string.Format("{0}.{1}", major, minor);
        }
        
        public string ToPaddedShortString()
        {
            // Builds the format "{0}.{1:D2}", so 1.2.3 gives "1.02".
            var format = string.Format("{{0}}.{{1:D{0}}}", MINOR_DIGITS);
            return string.Format(format, major, minor);
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", major, minor, build);
        }

        public string ToPaddedString()
        {
            // Builds "{0}.{1:D2}.{2:D3}", so 1.2.3 gives "1.02.003".
            var format = string.Format("{{0}}.{{1:D{0}}}.{{2:D{1}}}", MINOR_DIGITS, BUILD_DIGITS);
            return string.Format(format, major, minor, build);
        }

        public static int GetVersionAsNumber(int major, int minor, int build)
        {
            // Packs as major*100000 + minor*1000 + build, so 1.2.3 gives 102003. The result
            // follows version order only while minor stays below 100 and build below 1000; larger
            // values spill into the next field.
            return 
                    major * ShiftBy(MINOR_DIGITS + BUILD_DIGITS) + 
                    minor * ShiftBy(BUILD_DIGITS) + 
                    build;
        }

        public int GetAsNumber()
        {
            return GetVersionAsNumber(major, minor, build);
        }

        private static int ShiftBy(int e)
        {
            return (int)Mathf.Pow(10, e);
        }

        public bool IsLowerThan(Version other)
        {
            var vThis = GetAsNumber();
            var vOther = other.GetAsNumber();

            // Compares packed numbers, so 1.9.0 (109000) is lower than 1.10.0 (110000).
            return vThis < vOther;
        }
            
        public static Version Load()
        {
            var textOrNil = Resources.Load<TextAsset>(VERSION_FILE_NAME);
            Version result;
            try
            {
                // A missing asset leaves textOrNil null and throws here. That case, a pattern
                // mismatch and an int.Parse overflow all end in the catch, which yields 0.0.0.
                result = GetVersionFromString(textOrNil.text);
            }
            catch
            {
                result = default(Version);
            }
            return result;
        }

        /// <summary>
        /// Sadly we can't currently save data to file, as read-only resources need to
        /// be loaded via WWW. Therefore this method is currently unused.
        /// </summary>
        /// <param name="version"></param>
        public static void Save(Version version)
        {
        }

        public static Version GetVersionFromString(string versionString)
        {
            var result = default(Version);

            var match = rexVersionNumber.Match(versionString);
            if(match.Success)
            {
                result.major = int.Parse(match.Groups["major"].Value);
                result.minor = int.Parse(match.Groups["minor"].Value);
                result.build = int.Parse(match.Groups["build"].Value);
            }
            else
            {
                throw new ArgumentException("Could not be parsed as version string: " + versionString);
            }
            return result;
        }
    }
}
