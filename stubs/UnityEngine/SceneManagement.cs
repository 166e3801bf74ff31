// Stand-in for the Unity engine (not Unity's code): scenes. There are no scene files; the host
// registers each scene by name with the method that builds it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys every root object not kept by DontDestroyOnLoad, builds the scene with no Awake or
        /// OnEnable running, then wakes what it made and fires sceneLoaded.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null) return;
            Action build = scenes[pending];
            active = new Scene { name = pending };
            pending = null;
            foreach (GameObject root in EngineLoop.Roots())
                if (!root.kept) Object.DestroyImmediate(root);
            EngineLoop.building = true;
            try { build(); }
            finally { EngineLoop.building = false; }
            foreach (GameObject root in EngineLoop.Roots()) EngineLoop.Refresh(root);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            EngineLoop.FlushDestroys();
        }

        internal static void Reset()
        {
            pending = null;
            active = default;
            sceneLoaded = null;
        }
    }
}
