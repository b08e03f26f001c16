// Stand-in for UnityEngine.SceneManagement. Engine scenes are not written: loading a scene makes it
// active (single) or adds it (additive) and raises sceneLoaded, where the host or a test builds its
// objects. LoadScene completes at the end of the frame, LoadSceneAsync one frame later.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return EngineLoop.objects.Where(g => g.transform.parent == null && g.sceneValue.handle == h).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<string> buildIndices = new List<string>();
        static readonly List<Pending> pending = new List<Pending>();
        static int nextHandle;
        static Scene active;
        internal static Scene dontDestroyOnLoadScene;
        static Scene loading;

        class Pending
        {
            public string name;
            public LoadSceneMode mode;
            public int frame;
            public AsyncOperation operation;
        }

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { Reset(); }

        // the scene a new GameObject goes to: the one being loaded while its sceneLoaded handlers run
        internal static Scene sceneForNewObjects { get { return loading.handle != 0 ? loading : active; } }

        public static Scene GetActiveScene() { return active; }

        public static Scene GetSceneByName(string name) { return loaded.LastOrDefault(s => s.name == name); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// Build indices are given out in the order names are first loaded, with the first scene at
        /// 0, not from build settings as in Unity, so an index that no scene has reached yet throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene(buildIndices[sceneBuildIndex]); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pending.Add(new Pending { name = sceneName, mode = mode, frame = Time.frameCount, operation = new AsyncOperation() });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var p = new Pending { name = sceneName, mode = mode, frame = Time.frameCount + 1, operation = new AsyncOperation() };
            pending.Add(p);
            return p.operation;
        }

        // the objects of the source scene move to the destination scene, which stays
        public static void MergeScenes(Scene sourceScene, Scene destinationScene)
        {
            foreach (GameObject g in sourceScene.GetRootGameObjects()) g.sceneValue = destinationScene;
            loaded.RemoveAll(s => s.handle == sourceScene.handle);
            if (active == sourceScene) active = destinationScene;
        }

        internal static void ProcessLoads()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.frame > Time.frameCount) continue;
                pending.Remove(p);
                Load(p.name, p.mode);
                p.operation.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in EngineLoop.objects.ToArray())
                    if (g.transform.parent == null && g.sceneValue != dontDestroyOnLoadScene) EngineLoop.DestroyNow(g);
                loaded.Clear();
            }
            Scene scene = Create(name);
            if (mode == LoadSceneMode.Single) active = scene;
            loading = scene;
            // Only sceneLoaded is raised, whereas Unity also raises sceneUnloaded and
            // activeSceneChanged when a single load replaces the scenes.
            try { sceneLoaded?.Invoke(scene, mode); }
            finally { loading = default(Scene); }
        }

        static Scene Create(string name)
        {
            if (!buildIndices.Contains(name)) buildIndices.Add(name);
            var scene = new Scene { handle = ++nextHandle, name = name, buildIndex = buildIndices.IndexOf(name) };
            loaded.Add(scene);
            return scene;
        }

        // a fresh player: one empty first scene, named as the host or test says
        public static void Reset(string firstSceneName = "1-inicio")
        {
            loaded.Clear();
            pending.Clear();
            buildIndices.Clear();
            loading = default(Scene);
            sceneLoaded = null;
            dontDestroyOnLoadScene = new Scene { handle = ++nextHandle, name = "DontDestroyOnLoad", buildIndex = -1 };
            active = Create(firstSceneName);
        }
    }
}
