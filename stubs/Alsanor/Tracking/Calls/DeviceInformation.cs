// Stands in for the Alsanor tracking SDK's device call (Alsanor.Tracking.Calls.DeviceInformation): tracks what is known of the device.
using System.Collections.Generic;
using Alsanor.Tracking.Constants;

namespace Alsanor.Tracking.Calls
{
    public static class DeviceInformation
    {
        public static void Track()
        {
            var data = new Dictionary<string, object>
            {
                { "type", "device_information" },
                { "model", UnityEngine.SystemInfo.deviceModel },
                { "device_type", Unity.DeviceInfo.type.ToString() }
            };
            Tracking.Track(CallId.EVENT, data);
        }
    }
}
