// Stands in for the Alsanor tracking SDK's base parameters (Alsanor.Tracking.Parameters.BaseParameters): the ids and session figures every call carries.
using System.Collections.Generic;

namespace Alsanor.Tracking.Parameters
{
    public class BaseParameters : IParameterProvider
    {
        private readonly ISessionTrackerData _sessionData;

        public BaseParameters(ISessionTrackerData sessionData)
        {
            _sessionData = sessionData;
        }

        public void AddParametersTo(Dictionary<string, object> data)
        {
            data["env"] = Tracking.Environment.ToString();
            data["device_id"] = DeviceInfo.DeviceId.uniqueIdentifier;
            data["sbs_user_id"] = Tracking.sbsUserId;
            data["fb_user_id"] = Tracking.facebookUserId;
            data["session"] = _sessionData.sessionCount;
            data["playtime"] = _sessionData.totalPlaytimeSeconds;
        }
    }
}
