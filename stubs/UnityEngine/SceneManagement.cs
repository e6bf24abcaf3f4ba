// Stand-in for the Unity engine: no rendering; it runs the game's scripts as Unity would.
// Scenes are builders registered by the host (Host.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the current frame (or of the current host action).</summary>
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);
    }
}
