// Stand-in for the JSON helper that ships with the OneSignal push SDK: writes plain objects
// (dictionaries, lists, strings, numbers) as JSON text, handing on to Newtonsoft.Json.
namespace OneSignalPush.MiniJSON
{
    using Newtonsoft.Json;

    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
