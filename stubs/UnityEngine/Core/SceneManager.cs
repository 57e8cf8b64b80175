// Stand-in for UnityEngine.SceneManagement (the engine is not available here): scenes are not written, so a
// loaded scene is empty. LoadScene/LoadSceneAsync switch at the end of the frame: objects not kept by
// DontDestroyOnLoad are destroyed, the active scene takes the new name, OnLevelWasLoaded and sceneLoaded fire.
// Build indices come from the settable list SceneManager.buildScenes (empty by default).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

    internal sealed class SceneData
    {
        internal int handle;
        internal string name;
        internal bool loaded;
    }

    public partial struct Scene : IEquatable<Scene>
    {
        readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public int handle => m_Data?.handle ?? 0;
        public string name => m_Data?.name;
        public string path => m_Data == null ? null : "Assets/Scenes/" + m_Data.name + ".unity";
        public int buildIndex => m_Data == null ? -1 : SceneManager.buildScenes.IndexOf(m_Data.name);
        public bool isLoaded => m_Data != null && m_Data.loaded;
        public bool isDirty => false;
        public bool IsValid() => m_Data != null;
        public int rootCount => GetRootGameObjects().Length;

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            GetRootGameObjects(list);
            return list.ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            if (m_Data == null) return;
            foreach (var go in Engine.AllGameObjects())
                if (!go.m_Destroyed && go.transform.m_Parent is null && go.m_Scene == m_Data) rootGameObjects.Add(go);
        }

        public static bool operator ==(Scene a, Scene b) => a.m_Data == b.m_Data;
        public static bool operator !=(Scene a, Scene b) => a.m_Data != b.m_Data;
        public bool Equals(Scene other) => m_Data == other.m_Data;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public override string ToString() => name;
    }

    public partial class SceneManager
    {
        /// <summary>The build settings' scene list (host-settable): a scene's buildIndex is its index here, else -1.</summary>
        public static List<string> buildScenes = new List<string>();

        static int s_NextHandle = 1;
        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        internal static SceneData ActiveSceneData = NewScene("");
        internal static readonly SceneData DontDestroyOnLoadScene = new SceneData { handle = -1, name = "DontDestroyOnLoad", loaded = true };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneData NewScene(string name)
        {
            var data = new SceneData { handle = s_NextHandle++, name = name, loaded = true };
            s_Loaded.Add(data);
            return data;
        }

        public static int sceneCount => s_Loaded.Count;
        public static int sceneCountInBuildSettings => buildScenes.Count;

        public static Scene GetActiveScene() => new Scene(ActiveSceneData);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid() || !scene.isLoaded) return false;
            var old = GetActiveScene();
            ActiveSceneData = s_Loaded.Find(d => d.handle == scene.handle);
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        public static Scene GetSceneAt(int index) => new Scene(s_Loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(s_Loaded.Find(d => d.name == name));
        public static Scene GetSceneByBuildIndex(int buildIndex) =>
            buildIndex >= 0 && buildIndex < buildScenes.Count ? GetSceneByName(buildScenes[buildIndex]) : default(Scene);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Queue(NameOf(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Queue(NameOf(sceneBuildIndex), mode);

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            var data = s_Loaded.Find(d => d.handle == scene.handle);
            if (data == null) return null;
            Engine.DestroyScene(data);
            data.loaded = false;
            s_Loaded.Remove(data);
            sceneUnloaded?.Invoke(scene);
            op.Complete();
            return op;
        }

        static string NameOf(int index)
        {
            if (index >= 0 && index < buildScenes.Count) return buildScenes[index];
            Debug.LogError("Cannot load scene: Invalid scene with build index " + index + " (SceneManager.buildScenes has " + buildScenes.Count + ").");
            return null;
        }

        static AsyncOperation Queue(string name, LoadSceneMode mode)
        {
            if (name == null) return null;
            var op = new AsyncOperation();
            s_Pending.Add((name, mode, op));
            return op;
        }

        /// <summary>End of frame: performs the loads requested so far (an async load waits for allowSceneActivation).</summary>
        internal static void RunPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                var (name, mode, op) = s_Pending[0];
                if (!op.allowSceneActivation)
                {
                    op.m_Progress = 0.9f;
                    return;
                }
                s_Pending.RemoveAt(0);
                Switch(name, mode);
                op.Complete();
            }
        }

        static void Switch(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Additive)
            {
                var added = NewScene(name);
                sceneLoaded?.Invoke(new Scene(added), mode);
                return;
            }
            foreach (var data in s_Loaded.ToArray())
            {
                Engine.DestroyScene(data);
                data.loaded = false;
                s_Loaded.Remove(data);
                sceneUnloaded?.Invoke(new Scene(data));
            }
            var old = GetActiveScene();
            ActiveSceneData = NewScene(name);
            Time.s_LevelLoadTime = Time.time;
            var scene = GetActiveScene();
            activeSceneChanged?.Invoke(old, scene);
            foreach (var b in Engine.s_Behaviours.ToArray())
                if (!b.m_Destroyed && b is MonoBehaviour && b.m_GameObject.m_ActiveState)
                    Messages.Invoke(b, "OnLevelWasLoaded", scene.buildIndex, true);
            sceneLoaded?.Invoke(scene, mode);
        }

        /// <summary>Forgets loaded scenes and pending loads; the active scene becomes sceneName (PlayerLoop.Reset).</summary>
        internal static void Reset(string sceneName)
        {
            s_Pending.Clear();
            s_Loaded.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            ActiveSceneData = NewScene(sceneName ?? "");
        }
    }
}
