// Stand-in for the Unity engine (not rebuilt): scenes, built from what the host registered (Host.RegisterScene).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData
    {
        public int BuildIndex;
        public bool Loaded;
    }

    public struct Scene
    {
        internal readonly SceneData _data;
        internal Scene(SceneData data) { _data = data; }

        public int buildIndex => _data?.BuildIndex ?? -1;
        public bool isLoaded => _data != null && _data.Loaded;

        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (var go in Host._objects)
                if (go.transform._parent == null && go._scene == _data && _data != null) roots.Add(go);
            return roots.ToArray();
        }

        public override bool Equals(object other) => other is Scene s && s._data == _data;
        public override int GetHashCode() => _data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Host._activeScene);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Host._activeScene = scene._data;
            return true;
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            Host.LoadScene(sceneBuildIndex, mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Host._pendingLoads.Add((sceneBuildIndex, mode, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) return null;
            // The scene is unloaded here, within the call, and the returned operation is already
            // done, whereas Unity unloads over later frames.
            Host.Unload(scene._data);
            return new AsyncOperation { isDone = true };
        }
    }
}
