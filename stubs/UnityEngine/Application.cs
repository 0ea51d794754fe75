// Stand-in for Unity's Application, Screen, SystemInfo, scenes and the host's browser.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static string _PersistentDataPath = Path.Combine(Path.GetTempPath(), "FallOfCutie");

        public static bool QuitRequested;
        public static int targetFrameRate = 60;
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

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isMobilePlatform
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string productName
        {
            get { return "Fall of Cutie"; }
        }

        public static int loadedLevel
        {
            get { return Engine.LoadedIndex; }
        }

        public static string loadedLevelName
        {
            get { return Engine.LoadedScene; }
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
        public static bool fullScreen = true;
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeLeft,
        AutoRotation
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "device-0001";

        public static string deviceModel
        {
            get { return "StandIn Phone"; }
        }

        public static string deviceName
        {
            get { return "StandIn"; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        public static int systemMemorySize
        {
            get { return 4096; }
        }

        public static string graphicsDeviceName
        {
            get { return "None"; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.LoadedScene, buildIndex = Engine.LoadedIndex };
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(Engine.SceneName(sceneBuildIndex));
        }
    }
}
