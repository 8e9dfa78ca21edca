// Stand-in for the Unity engine: Screen, SystemInfo and QualitySettings (not the real engine).
// A phone-sized screen whose values the Host or a test may set.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed values that anyone may set; in Unity, width, height and dpi are read-only and
        /// report the real display.
        /// </summary>
        private static int s_Width = 1280;
        private static int s_Height = 720;
        private static float s_Dpi = 320f;

        public static int width
        {
            get { return s_Width; }
            set { s_Width = value; }
        }

        public static int height
        {
            get { return s_Height; }
            set { s_Height = value; }
        }

        public static float dpi
        {
            get { return s_Dpi; }
            set { s_Dpi = value; }
        }

        public static ScreenOrientation orientation { get; set; }

        public static int sleepTimeout { get; set; }

        static Screen()
        {
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        private static string s_DeviceId;

        // A stable id for this machine's data folder, kept beside PlayerPrefs.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    string path = System.IO.Path.Combine(Application.persistentDataPath, "DeviceId.txt");
                    if (System.IO.File.Exists(path))
                    {
                        s_DeviceId = System.IO.File.ReadAllText(path).Trim();
                    }
                    if (string.IsNullOrEmpty(s_DeviceId))
                    {
                        // Unlike Unity, which takes the id from the device, this stub makes a
                        // random one on first read and keeps it in the file, so a deleted file or
                        // another data folder gives a new id.
                        s_DeviceId = Guid.NewGuid().ToString("N");
                        System.IO.File.WriteAllText(path, s_DeviceId);
                    }
                }
                return s_DeviceId;
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }
}
