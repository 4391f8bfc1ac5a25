// Stands in for Unity's SceneManager: the load happens at the end of the frame, with the host's builder.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }
    }
}
