/*
 * Stand-in for the Unity engine: scene loading. LoadScene takes effect after the current frame's
 * work.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Runtime.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Runtime.sceneName);
        }
    }
}
