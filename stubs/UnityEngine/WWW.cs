// Stand-in for UnityEngine.WWW: only the URL escaping the game uses.
namespace UnityEngine
{
    public static class WWW
    {
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }
}
