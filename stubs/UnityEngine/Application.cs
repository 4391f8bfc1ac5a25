// Stands in for Unity's Application: the data folder, the platform, links and quitting.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");

        // A folder that exists; the host sets it.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        // OnApplicationQuit to every live MonoBehaviour, PlayerPrefs written, then the host stops.
        public static void Quit()
        {
            if (!Host.quit)
            {
                Host.SendQuit();
            }
        }
    }
}
