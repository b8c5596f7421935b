// Stand-in for the Unity engine scene management: scenes by name or build index, loaded on the next frame.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string sceneName;
        readonly int index;

        internal Scene(string name, int buildIndex)
        {
            sceneName = name;
            index = buildIndex;
        }

        public string name => sceneName ?? "";
        public int buildIndex => sceneName == null ? -1 : index;

        /// <summary>
        /// Scenes count as equal here when their names match, whereas Unity compares each scene's
        /// internal handle.
        /// </summary>
        public static bool operator ==(Scene a, Scene b) => a.sceneName == b.sceneName;
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name.GetHashCode();
    }

    public static class SceneManager
    {
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void SetActive(Scene scene)
        {
            active = scene;
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(scene, mode);
        }

        public static Scene GetActiveScene() => active;

        static string NameOf(int index)
        {
            if (HeadlessEngine.SceneNames.TryGetValue(index, out string name))
            {
                return name;
            }
            Debug.LogError("Scene with build index " + index + " is not registered.");
            return "#" + index;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            HeadlessEngine.RequestScene(sceneName, mode == LoadSceneMode.Additive ? new AsyncOperation() : null, mode == LoadSceneMode.Additive);
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex));
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(NameOf(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            HeadlessEngine.RequestScene(sceneName, op, mode == LoadSceneMode.Additive);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
    }
}
