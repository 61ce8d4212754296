// Stand-in for the Unity engine: scene management (scenes registered and built in code by the host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public GameObject[] GetRootGameObjects() { int h = handle; return Engine.objects.Where(g => g.transform.parent == null && g.ownScene.handle == h).ToArray(); }
    }

    public static class SceneManager
    {
        private static readonly List<(string path, Action build)> scenes = new List<(string, Action)>();
        private static Scene active = new Scene { handle = 1, name = "", buildIndex = -1 };
        internal static readonly Scene dontDestroyScene = new Scene { handle = -1, name = "DontDestroyOnLoad", buildIndex = -1 };
        private static int nextHandle = 2;
        private static int? pending;

        /// <summary>Host-facing: adds a scene to the build list (index = order of registration); build creates its objects.</summary>
        public static void Register(string path, Action build) => scenes.Add((path, build));

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count) throw new ArgumentException("Scene with build index " + sceneBuildIndex + " is not registered");
            pending = sceneBuildIndex;
            // Unlike Unity, which loads the scene in the next frame, this stub loads at once when
            // the engine is not busy. A call made while it is busy only stores the index in
            // pending, so of several such calls only the last is kept.
            if (Engine.busy == 0) RunPending();
        }

        public static void LoadScene(string sceneName)
        {
            int i = scenes.FindIndex(s => s.path == sceneName || NameOf(s.path) == sceneName);
            if (i < 0) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            LoadScene(i);
        }

        /// <summary>Host-facing: roots of the active scene and of DontDestroyOnLoad.</summary>
        public static IEnumerable<GameObject> AllRootObjects() => active.GetRootGameObjects().Concat(dontDestroyScene.GetRootGameObjects());

        private static string NameOf(string path)
        {
            var last = path.Substring(path.LastIndexOf('/') + 1);
            return last.EndsWith(".unity") ? last.Substring(0, last.Length - 6) : last;
        }

        internal static void RunPending()
        {
            while (pending.HasValue)
            {
                int index = pending.Value;
                pending = null;
                Load(index);
            }
        }

        private static void Load(int index)
        {
            Engine.busy++;
            try
            {
                foreach (var g in Engine.objects.Where(g => g.transform.parent == null && g.ownScene.handle != dontDestroyScene.handle).ToList()) Object.Destroy(g);
                Engine.FlushDestroys();
                var (path, build) = scenes[index];
                active = new Scene { handle = nextHandle++, name = NameOf(path), buildIndex = index };
                Engine.suspend++;
                try { build(); }
                finally { Engine.suspend--; }
                foreach (var g in Engine.objects.Where(g => g.transform.parent == null).ToList()) Engine.Sync(g);
                Console.WriteLine("Scene loaded: " + active.name);
                Engine.FlushDestroys();
            }
            finally { Engine.busy--; }
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending = null;
            active = new Scene { handle = nextHandle++, name = "", buildIndex = -1 };
        }
    }
}
