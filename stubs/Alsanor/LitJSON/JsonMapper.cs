// Stands in for the Alsanor SDK's LitJSON (Alsanor.LitJSON): forwards to the LitJson package, with the number conversions Unity types need.
namespace Alsanor.LitJSON
{
    public static class JsonMapper
    {
        static JsonMapper()
        {
            LitJson.JsonMapper.RegisterExporter<float>((value, writer) => writer.Write(value));
            LitJson.JsonMapper.RegisterImporter<double, float>(value => (float) value);
            LitJson.JsonMapper.RegisterImporter<int, float>(value => value);
            LitJson.JsonMapper.RegisterImporter<long, float>(value => value);
            LitJson.JsonMapper.RegisterImporter<int, double>(value => value);
            LitJson.JsonMapper.RegisterImporter<int, long>(value => value);
        }

        public static string ToJson(object obj)
        {
            return LitJson.JsonMapper.ToJson(obj);
        }

        public static T ToObject<T>(string json)
        {
            return LitJson.JsonMapper.ToObject<T>(json);
        }

        public static object ToObject(string json, System.Type type)
        {
            return LitJson.JsonMapper.ToObject(json, type);
        }
    }
}
