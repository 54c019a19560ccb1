// Stand-in for UnityEngine.Screen, SystemInfo, Caching, LightmapSettings, LightmapData and TextAnchor (engine stand-in, see README).
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }

    public static class SystemInfo
    {
        // GAME_DEVICE_ID names the device; without it every run is the same fixed device.
        public static string deviceUniqueIdentifier
        {
            get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "standin-device-0000000001"; }
        }
    }

    // WWW.LoadFromCacheOrDownload keeps no cache here, so there is never anything to clean.
    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }

        public static bool CleanCache()
        {
            return true;
        }
    }

    public class LightmapData
    {
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public enum TextAnchor
    {
    }
}
