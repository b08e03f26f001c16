// Stand-ins for Unity's JsonUtility (handed on to System.Text.Json, fields included) and RemoteSettings
// (a remote service: no values arrive, the game keeps its defaults).
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        public static void ForceUpdate() { Updated?.Invoke(); }

        public static float GetFloat(string key, float defaultValue) { return defaultValue; }
    }
}
