// Stand-in for Unity's Application, SystemInfo, PlayerPrefs, Screen, QualitySettings and Resources (no engine here).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public const string PersistentDataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

        /// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH when set (read each time), else one under the temp folder; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Read from an environment variable or the temp folder in this stub; Unity gives a
                // fixed folder per platform and app.
                string path = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform
        {
            // Fixed here; Unity reports the platform it runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string bundleIdentifier { get; set; } = "com.example.cardgame";

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            // Only logs in this stub; Unity opens the URL.
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only logs here; Unity closes the player.
            Debug.Log("Application.Quit");
        }
    }

    public static class SystemInfo
    {
        private static string s_id;

        /// <summary>A stable id for this machine and user.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_id;
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class QualitySettings
    {
        private static int s_level;

        public static int GetQualityLevel()
        {
            return s_level;
        }

        public static void SetQualityLevel(int index)
        {
            s_level = index;
        }
    }
}
