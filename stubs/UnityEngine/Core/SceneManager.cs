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

    internal sealed class SceneData
    {
        internal int handle;
        internal string name;
    }

    public partial struct Scene : IEquatable<Scene>
    {
        readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public int handle => m_Data?.handle ?? 0;
        public string name => m_Data?.name;
        public int buildIndex => m_Data == null ? -1 : SceneManager.buildScenes.IndexOf(m_Data.name);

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
        static readonly List<(string name, AsyncOperation op)> s_Pending = new List<(string, AsyncOperation)>();
        /// <summary>The only loaded scene (loads are single, never additive).</summary>
        internal static SceneData ActiveSceneData = NewScene("");
        internal static readonly SceneData DontDestroyOnLoadScene = new SceneData { handle = -1, name = "DontDestroyOnLoad" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneData NewScene(string name) => new SceneData { handle = s_NextHandle++, name = name };

        public static Scene GetActiveScene() => new Scene(ActiveSceneData);

        public static void LoadScene(string sceneName) => Queue(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(sceneName);

        static AsyncOperation Queue(string name)
        {
            if (name == null) return null;
            var op = new AsyncOperation();
            s_Pending.Add((name, op));
            return op;
        }

        /// <summary>End of frame: performs the loads requested so far (an async load waits for allowSceneActivation).</summary>
        internal static void RunPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                var (name, op) = s_Pending[0];
                if (!op.allowSceneActivation)
                {
                    op.m_Progress = 0.9f;
                    return;
                }
                s_Pending.RemoveAt(0);
                Switch(name);
                op.Complete();
            }
        }

        static void Switch(string name)
        {
            Engine.DestroyScene(ActiveSceneData);
            ActiveSceneData = NewScene(name);
            var scene = GetActiveScene();
            foreach (var b in Engine.s_Behaviours.ToArray())
                if (!b.m_Destroyed && b is MonoBehaviour && b.m_GameObject.m_ActiveState)
                    Messages.Invoke(b, "OnLevelWasLoaded", scene.buildIndex);
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        /// <summary>Forgets the loaded scene and pending loads; the active scene becomes sceneName (PlayerLoop.Reset).</summary>
        internal static void Reset(string sceneName)
        {
            s_Pending.Clear();
            sceneLoaded = null;
            ActiveSceneData = NewScene(sceneName ?? "");
        }
    }
}
