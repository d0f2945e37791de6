using Newtonsoft.Json;

namespace Tag.Carrom
{
    public static class Utility
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
