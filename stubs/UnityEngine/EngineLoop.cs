// The part of the Unity player that runs the scripts: object registry, lifecycle messages found by name
// (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke
// timers, destroys at the end of the frame and scene loads. The host and the tests drive it with Step/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // raised once a frame after the scripts' Update, for the tween engine; and at Reset
        internal static event Action<float, float> Frame;
        internal static event Action Resetting;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        // one frame of the given length (scaled by Time.timeScale for the game's clock)
        public static void Step(float seconds = 1f / 60f)
        {
            Time.Advance(seconds);
            foreach (Component c in Behaviours().Where(b => !b.started).ToArray())
                if (Live(c)) { c.started = true; Send(c, "Start", null); }
            // FixedUpdate runs exactly once per Step whatever its length; Unity runs it zero or
            // more times a frame, once per fixed timestep of game time.
            Each("FixedUpdate");
            Each("Update");
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t) || Time.time < t.at) continue;
                if (t.repeat < 0f) timers.Remove(t); else t.at += Math.Max(t.repeat, 1e-4f);
                if (t.owner) Send(t.owner, t.method, null);
            }
            foreach (MonoBehaviour m in objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()))
                foreach (Coroutine co in m.coroutines.ToArray())
                    if (co.Ready && m && m.gameObject.activeInHierarchy) co.MoveNext();
            Frame?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            Each("LateUpdate");
            foreach (var d in destroys.ToArray())
                if (Time.time >= d.Value) { destroys.Remove(d); DestroyNow(d.Key); }
            SceneManagement.SceneManager.ProcessLoads();
        }

        public static void Run(float seconds, float step = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += step) Step(step);
        }

        // the device closes the app: OnApplicationQuit to every script, then PlayerPrefs are written
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        // what Unity does for [RuntimeInitializeOnLoadMethod] before the first scene
        public static void RunInitializeOnLoadMethods(Assembly assembly)
        {
            foreach (Type t in assembly.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) m.Invoke(null, null);
        }

        // drops every object, scene, timer, tween and in-memory PlayerPrefs (for tests)
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            timers.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.Reset();
            SceneManagement.SceneManager.Reset();
            Resetting?.Invoke();
        }

        static void Broadcast(string message, object arg)
        {
            foreach (Component c in Behaviours().ToArray()) if (Live(c)) Send(c, message, arg);
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        }

        static bool Live(Component c) { return !c.destroyed && c.onEnableCalled && c.gameObject.activeInHierarchy; }

        static void Each(string message)
        {
            foreach (Component c in Behaviours().ToArray()) if (c.started && Live(c)) Send(c, message, null);
        }

        internal static void Register(GameObject go)
        {
            var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
            foreach (GameObject g in all) if (!objects.Contains(g)) objects.Add(g);
            if (go.activeInHierarchy) Activate(go);
        }

        // Awake then OnEnable for what has just become active
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Activate(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Activate(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake", null); }
            if (c is Behaviour b && b.enabled && !c.onEnableCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.onEnableCalled = true;
                Send(c, "OnEnable", null);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour m) m.StopAllCoroutines();
            }
        }

        internal static void Disable(Component c)
        {
            if (!c.onEnableCalled) return;
            c.onEnableCalled = false;
            Send(c, "OnDisable", null);
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { c.destroyed = true; return; }
                Disable(c);
                if (c is MonoBehaviour m) { m.StopAllCoroutines(); CancelTimers(m, null); }
                if (c.awoken) Send(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        }

        internal static void CancelTimers(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
        }

        internal static bool HasTimer(MonoBehaviour owner, string method)
        {
            return timers.Any(t => t.owner == owner && (method == null || t.method == method));
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            methods[key] = found;
            return found;
        }

        // a Unity message: the method of that name, with the argument or without one; IEnumerator ones run as coroutines
        internal static bool Send(Component c, string message, object arg)
        {
            MethodInfo m = (arg != null ? FindMethod(c.GetType(), message, 1) : null) ?? FindMethod(c.GetType(), message, 0);
            if (m == null) return false;
            object result;
            try { result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }
    }
}
