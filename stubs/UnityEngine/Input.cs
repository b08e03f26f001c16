// Stand-in for UnityEngine.Input: plain state that the host or a test sets as the device would.
// A button or key pressed with Press() is "down" during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { M, S }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>();
        static int downFrame = -1;
        static string[] joysticks = new string[0];

        public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }

        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        public static bool GetButtonDown(string buttonName) { return IsDown(buttonName); }

        public static bool GetKeyDown(KeyCode key) { return IsDown(key.ToString()); }

        static bool IsDown(string name) { return downFrame == Time.frameCount && down.Contains(name); }

        // the device's side: what the host or a test sets
        public static void SetJoysticks(params string[] names) { joysticks = names; }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void Press(string buttonOrKey)
        {
            if (downFrame != Time.frameCount + 1) down.Clear();
            downFrame = Time.frameCount + 1;
            down.Add(buttonOrKey);
        }

        internal static void Reset()
        {
            axes.Clear();
            down.Clear();
            downFrame = -1;
            joysticks = new string[0];
        }
    }
}
