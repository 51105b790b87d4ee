// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built in code by builders that the
// host registers; build index = registration order. Only single loading: every object not kept with
// DontDestroyOnLoad goes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene? active;
        static int pending = -1;
        static bool loading;

        public static event UnityAction<Scene> sceneUnloaded;

        /// <summary>
        /// Stand-in only: adds a scene whose objects the builder creates; Awake runs after it returns.
        /// </summary>
        public static void Register(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => active ?? new Scene(null, -1);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>
        /// The mode is ignored here, so Additive also destroys every root not kept with
        /// DontDestroyOnLoad, unlike Unity, where Additive adds the scene beside those already
        /// loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int index = scenes.FindIndex(scene => scene.name == sceneName);
            if (index < 0)
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            else
                LoadScene(index);
        }

        /// <summary>
        /// Loads at once, or at the end of the frame step when called during one.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = sceneBuildIndex;
            // Outside a frame step the scene loads at once, before this call returns, unlike
            // Unity, where LoadScene always finishes the load in the next frame.
            if (!Engine.stepping)
                LoadPending();
        }

        internal static void LoadPending()
        {
            while (pending >= 0 && !loading)
            {
                int index = pending;
                pending = -1;
                Load(index);
            }
        }

        static void Load(int index)
        {
            loading = true;
            try
            {
                foreach (GameObject root in Engine.Roots())
                    if (!root.keep)
                        Object.Destroy(root);
                if (active.HasValue)
                    foreach (UnityAction<Scene> listener in sceneUnloaded?.GetInvocationList() ?? Array.Empty<Delegate>())
                        try { listener(active.Value); }
                        catch (Exception exception) { Engine.LogException(exception); }
                active = new Scene(scenes[index].name, index);
                Engine.Print("[scene] " + scenes[index].name);
                Engine.building = true;
                try { scenes[index].build(); }
                catch (Exception exception) { Engine.LogException(exception); }
                finally { Engine.building = false; }
                Engine.AwakePass();
            }
            finally
            {
                loading = false;
            }
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = null;
            pending = -1;
            loading = false;
        }
    }
}
