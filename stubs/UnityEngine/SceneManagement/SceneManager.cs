// Stand-in for Unity's UnityEngine.SceneManagement (no engine here): no scenes, a load only logs and is done at once.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("SceneManager: load scene '" + sceneName + "' (no scenes in this build)");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
