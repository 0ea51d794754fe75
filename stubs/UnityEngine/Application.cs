// Stand-in for Unity's Application, Screen, SystemInfo, scenes and the host's browser.
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static string _PersistentDataPath = Path.Combine(Path.GetTempPath(), "FallOfCutie");

        public static bool QuitRequested;
        public static string version = "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get { return _PersistentDataPath; }
            set
            {
                _PersistentDataPath = value;
                PlayerPrefs.Reload();
            }
        }

        public static void LoadLevel(string name)
        {
            Engine.RequestScene(name);
        }

        public static void LoadLevel(int index)
        {
            Engine.RequestScene(Engine.SceneName(index));
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.BroadcastAll("OnApplicationQuit", null);
            WWW.WaitForPending(3);
            QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            WWW.Get(url);
        }

        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Resources.BlankPng);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 420f;
    }

    public static class SystemInfo
    {
        // Made once for each data folder and kept there, as a device keeps its id.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    File.WriteAllText(path, System.Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(path);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
