// Stands in for the Alsanor SBS payload (Alsanor.Services.Core.Data.JsonSerializedSBSData): data already serialized as JSON text.
namespace Alsanor.Services.Core.Data
{
    public class JsonSerializedSBSData
    {
        public JsonSerializedSBSData(string data)
        {
            Data = data;
        }

        public string Data { get; private set; }

        public string Serialize()
        {
            return Data;
        }

        public static JsonSerializedSBSData Deserialize(string serialized)
        {
            return new JsonSerializedSBSData(serialized);
        }
    }
}
