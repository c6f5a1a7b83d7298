// Stands in for the Alsanor SBS key-value entry found by Facebook id (Alsanor.Services.KeyValueStore.SbsKeyValueStoreFbData).
using Alsanor.Services.Core.Data;

namespace Alsanor.Services.KeyValueStore
{
    public class SbsKeyValueStoreFbData
    {
        public string fb_id;
        public JsonSerializedSBSData data;
    }
}
