/*
 * Holds host-and-path strings for three tracking targets. They carry no scheme, so a full URL
 * needs one added.
 */
namespace Alsanor.Tracking.Constants
{
    public static class HostId
    {
        public const string TEST = "test.t.tracking.example/w";
        public const string PROTOTYPE = "prot.t.tracking.example/w";
        public const string CLIENT_SIDE = "sdk.t.tracking.example/w";
    }
}
