using Newtonsoft.Json;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// The serialiser settings for the wire and for the files on disk. Type names are written
    /// wherever an object's class differs from the declared one (items, actions, quests, games,
    /// answers, social accounts), so the concrete class comes back. Lists and objects that a class
    /// creates in its initialisers are replaced on reading, not appended to, so an object that is
    /// written and read back is unchanged.
    /// </summary>
    public class JsonUtils
    {
        public static JsonSerializerSettings GetJsonSerializerSettings()
        {
            return new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };
        }

        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value, GetJsonSerializerSettings());
        }

        public static T DeserializeString<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, GetJsonSerializerSettings());
        }
    }
}
