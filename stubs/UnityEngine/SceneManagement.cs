// A stand-in for the Unity engine: UnityEngine.SceneManagement. No scene is written, so a loaded
// scene is empty: loading one (at the next frame, as in Unity) destroys the objects of the old
// scene but those kept with DontDestroyOnLoad, and raises sceneUnloaded and sceneLoaded.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        internal string sceneName;
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        static int nextHandle;
        static Scene active;
        internal static Scene dontDestroyScene;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        static SceneManager() { ResetScenes(); }

        static Scene NewScene(string name) { return new Scene { handle = ++nextHandle, sceneName = name }; }
        internal static void ResetScenes()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
            dontDestroyScene = NewScene("DontDestroyOnLoad");
            active = NewScene("Main");
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { EngineLoop.nextFrame.Add(() => Load(sceneName)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Action poll = null;
            poll = () =>
            {
                op.progressValue = 0.9f;
                if (!op.allowSceneActivation) { EngineLoop.nextFrame.Add(poll); return; }
                Load(sceneName);
                op.Finish();
            };
            EngineLoop.nextFrame.Add(poll);
            return op;
        }

        /// <summary>
        /// Whatever the name, an empty scene replaces the old one; Unity would build the named
        /// scene's objects.
        /// </summary>
        static void Load(string sceneName)
        {
            Scene old = active;
            foreach (GameObject go in EngineLoop.gameObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && go.sceneValue.handle != dontDestroyScene.handle) EngineLoop.DestroyNow(go);
            sceneUnloaded?.Invoke(old);
            active = NewScene(sceneName);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
