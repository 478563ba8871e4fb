// A stand-in for the Unity engine: UnityEngine.SceneManagement. No scene is written, so a loaded
// scene is empty: loading one (at the next frame, as in Unity) destroys the objects of the old
// scenes but those kept with DontDestroyOnLoad, and raises sceneUnloaded and sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int handleValue;
        public int handle { get { return handleValue; } }
        public string name { get { return SceneManager.Info(this)?.name; } }
        public string path { get { return name == null ? null : "Assets/Scenes/" + name + ".unity"; } }
        public int buildIndex { get { return SceneManager.Info(this)?.buildIndex ?? -1; } }
        public bool isLoaded { get { return SceneManager.Info(this)?.loaded ?? false; } }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public bool IsValid() { return SceneManager.Info(this) != null; }
        public GameObject[] GetRootGameObjects()
        {
            int h = handleValue;
            return EngineLoop.gameObjects.Where(g => !g.destroyed && g.transform.parent == null && g.sceneValue.handleValue == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) { return a.handleValue == b.handleValue; }
        public static bool operator !=(Scene a, Scene b) { return a.handleValue != b.handleValue; }
        public bool Equals(Scene other) { return handleValue == other.handleValue; }
        public override bool Equals(object other) { return other is Scene s && Equals(s); }
        public override int GetHashCode() { return handleValue; }
    }

    public static class SceneManager
    {
        internal sealed class SceneInfo { public string name; public int buildIndex; public bool loaded; }
        static readonly Dictionary<int, SceneInfo> scenes = new Dictionary<int, SceneInfo>();
        static int nextHandle;
        static Scene active;
        internal static Scene dontDestroyScene;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneManager() { ResetScenes(); }

        internal static SceneInfo Info(Scene s) { return scenes.TryGetValue(s.handleValue, out SceneInfo i) ? i : null; }
        static Scene NewScene(string name, int buildIndex)
        {
            var s = new Scene { handleValue = ++nextHandle };
            scenes[s.handleValue] = new SceneInfo { name = name, buildIndex = buildIndex, loaded = true };
            return s;
        }
        internal static void ResetScenes()
        {
            scenes.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            dontDestroyScene = NewScene("DontDestroyOnLoad", -1);
            active = NewScene("Main", 0);
        }

        public static int sceneCount { get { return scenes.Count(s => s.Value.loaded && s.Key != dontDestroyScene.handleValue); } }
        public static Scene GetActiveScene() { return active; }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = active;
            active = scene;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneByName(string name)
        {
            foreach (var s in scenes)
                if (s.Value.loaded && s.Value.name == name && s.Key != dontDestroyScene.handleValue) return new Scene { handleValue = s.Key };
            return default(Scene);
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString(), sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, -1, mode); }
        static void LoadScene(string sceneName, int buildIndex, LoadSceneMode mode)
        {
            EngineLoop.nextFrame.Add(() => Load(sceneName, buildIndex, mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex.ToString(), sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName, -1, mode); }
        static AsyncOperation LoadSceneAsync(string sceneName, int buildIndex, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Action poll = null;
            poll = () =>
            {
                op.progressValue = 0.9f;
                if (!op.allowSceneActivation) { EngineLoop.nextFrame.Add(poll); return; }
                Load(sceneName, buildIndex, mode);
                op.Finish();
            };
            EngineLoop.nextFrame.Add(poll);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Scene s = GetSceneByName(sceneName);
            EngineLoop.nextFrame.Add(() => { if (s.IsValid()) Unload(s); op.Finish(); });
            return op;
        }

        static void Unload(Scene s)
        {
            foreach (GameObject go in s.GetRootGameObjects()) EngineLoop.DestroyNow(go);
            scenes[s.handleValue].loaded = false;
            sceneUnloaded?.Invoke(s);
            scenes.Remove(s.handleValue);
        }

        static void Load(string sceneName, int buildIndex, LoadSceneMode mode)
        {
            Scene old = active;
            if (mode == LoadSceneMode.Single)
                foreach (int h in scenes.Keys.ToArray())
                    if (h != dontDestroyScene.handleValue) Unload(new Scene { handleValue = h });
            Scene scene = NewScene(sceneName, buildIndex);
            if (mode == LoadSceneMode.Single)
            {
                active = scene;
                EngineLoop.levelLoadTime = Time.time;
                activeSceneChanged?.Invoke(old, scene);
            }
            sceneLoaded?.Invoke(scene, mode);
        }
    }
}
