// Stand-in for UnityEngine.SceneManagement: the scene the host builds, and scenes loaded from
// asset bundles in the stand-in's bundle format (see AssetBundle.cs).
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            return EngineLoop.Roots().ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }

        /// <summary>
        /// A scene of a loaded bundle, by path or name, takes the place of the current one at the
        /// start of the next frame: the objects not kept with DontDestroyOnLoad go, the scene's
        /// come. A scene no loaded bundle holds is an error, as in Unity.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            var bundle = AssetBundle.loaded.FirstOrDefault(b => b.ScenePath(sceneName) != null);
            if (bundle == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no loaded AssetBundle holds it.");
                return;
            }
            string text = bundle.Text(bundle.ScenePath(sceneName));
            EngineLoop.Later(() =>
            {
                foreach (var root in EngineLoop.Roots().Where(go => !go.dontDestroyOnLoad))
                    EngineLoop.DestroyNow(root);
                foreach (var path in JsonNode.Parse(text)["objects"].AsArray().Select(node => (string)node))
                {
                    int slash = path.LastIndexOf('/');
                    var go = new GameObject(path.Substring(slash + 1));
                    if (slash > 0)
                        go.transform.SetParent(GameObject.Find(path.Substring(0, slash)).transform, false);
                }
            });
        }
    }
}
