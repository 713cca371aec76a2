// Stand-in for the Unity engine's scene management (SceneManager, Scene, LoadSceneMode, AsyncOperation).
// The host registers each scene's build by index; loads and unloads wait for the end of the frame:
// the host calls SceneManager.ProcessPending() after each Engine.Frame().
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A scene load or unload.</summary>
    public class AsyncOperation
    {
        /// <summary>0.9 once loaded while activation is held back, 1 when done.</summary>
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class Scene
    {
        internal readonly int buildIndex;
        internal bool isLoaded;

        internal Scene(int buildIndex) { this.buildIndex = buildIndex; }

        /// <summary>Its live top-level objects (objects kept across loads have left it).</summary>
        public GameObject[] GetRootGameObjects()
        {
            return Engine.Objects.Where(g => g.scene == this && g.transform.parent == null && !g.keepOnLoad).ToArray();
        }
    }

    public static class SceneManager
    {
        class Entry { public int index; public Action build; }
        class Job { public Entry entry; public Scene unload; public LoadSceneMode mode; public AsyncOperation op; }

        static readonly List<Entry> entries = new List<Entry>();
        static readonly List<Scene> scenes = new List<Scene>();
        static readonly List<Job> jobs = new List<Job>();
        static Scene active;

        /// <summary>Raised after a load, once its objects are awake and enabled.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host: the build of a scene (its objects, as the scene file would make them).</summary>
        public static void Register(int buildIndex, Action build)
        {
            entries.RemoveAll(e => e.index == buildIndex);
            entries.Add(new Entry { index = buildIndex, build = build });
        }

        public static Scene GetActiveScene() { return active; }
        public static Scene GetSceneAt(int index) { return scenes[index]; }

        public static bool SetActiveScene(Scene scene)
        {
            if (scene == null || !scene.isLoaded) return false;
            active = scene;
            Engine.currentScene = scene;
            return true;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.scene = scene;
        }

        public static void LoadScene(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(buildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) { return Queue(entries.FirstOrDefault(e => e.index == buildIndex), buildIndex.ToString(), mode); }

        public static AsyncOperation UnloadSceneAsync(int buildIndex)
        {
            var scene = scenes.FirstOrDefault(s => s.buildIndex == buildIndex);
            if (scene == null) return null;
            var op = new AsyncOperation();
            jobs.Add(new Job { unload = scene, op = op });
            return op;
        }

        static AsyncOperation Queue(Entry entry, string what, LoadSceneMode mode)
        {
            if (entry == null)
            {
                Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            jobs.Add(new Job { entry = entry, mode = mode, op = op });
            return op;
        }

        /// <summary>
        /// Host, after each frame: runs the queued loads and unloads in order. A load whose activation
        /// is held back stays at progress 0.9 and holds up the ones behind it, as in Unity.
        /// </summary>
        public static void ProcessPending()
        {
            while (jobs.Count > 0)
            {
                var job = jobs[0];
                if (job.entry != null)
                {
                    job.op.progress = 0.9f;
                    if (!job.op.allowSceneActivation) return;
                    jobs.RemoveAt(0);
                    Load(job.entry, job.mode);
                }
                else
                {
                    jobs.RemoveAt(0);
                    Unload(job.unload);
                }
                job.op.progress = 1;
            }
        }

        static void Load(Entry entry, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Engine.UnloadScene(null);
                foreach (var s in scenes) s.isLoaded = false;
                scenes.Clear();
                active = null;
            }
            var scene = new Scene(entry.index) { isLoaded = true };
            scenes.Add(scene);
            if (active == null) active = scene;
            Engine.currentScene = scene;
            Engine.levelLoadTime = Time.time;
            try { Engine.BuildScene(entry.build); }
            finally { Engine.currentScene = active; }
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(Scene scene)
        {
            if (!scene.isLoaded) return;
            Engine.UnloadScene(scene);
            scene.isLoaded = false;
            scenes.Remove(scene);
            if (active == scene) active = scenes.FirstOrDefault();
            Engine.currentScene = active;
        }
    }
}
