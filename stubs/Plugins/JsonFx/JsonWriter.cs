// Stand-in for JsonFx (not the real library): the one call the game makes, JsonFx.Json.JsonWriter.Serialize,
// handed on to Newtonsoft.Json.
namespace JsonFx.Json
{
    public class JsonWriter
    {
        private static readonly Newtonsoft.Json.JsonSerializerSettings s_settings = new Newtonsoft.Json.JsonSerializerSettings
        {
            ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
        };

        public static string Serialize(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value, s_settings);
        }
    }
}
