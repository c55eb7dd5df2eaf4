// Stand-in for UnityEngine.SceneManagement and UnityEngine.U2D, and the namespaces the game only imports
// (UnityEngine.Profiling, UnityEngine.Assertions, UnityEngine.Serialization). No scene or atlas is built here.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The last scene asked for (nothing is loaded: the scenes are not in this repository).</summary>
        public static string lastLoadedScene { get; private set; }

        public static void LoadScene(string sceneName)
        {
            lastLoadedScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            lastLoadedScene = sceneName;
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>No art is shipped: an atlas has no sprites.</summary>
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name)
        {
            return null;
        }
    }
}

namespace UnityEngine.Profiling
{
}

namespace UnityEngine.Assertions
{
}

namespace UnityEngine.Serialization
{
}
