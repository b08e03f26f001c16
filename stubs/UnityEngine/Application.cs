// Stand-in for UnityEngine.Application and the attributes Unity reads; the host sets persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Portuguese, Spanish, ChineseSimplified, Unknown }

    public static class Application
    {
        static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "persistentData");

        // the app's data folder, which exists as on a device (the host or a test may point it elsewhere)
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Only logs the URL here; Unity opens it on the device.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        /// <summary>
        /// The load type is ignored, so EngineLoop runs all such methods at one time; Unity runs
        /// BeforeSceneLoad ones before AfterSceneLoad ones.
        /// </summary>
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute { }
}
