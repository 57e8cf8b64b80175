// Stand-in for UnityEngine.Application: paths beside the binaries, platform facts, and a record of
// Quit/OpenURL calls that a host can read (nothing quits or opens a browser).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, OSXPlayer = 1, LinuxPlayer = 13, WindowsEditor = 7 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static partial class Application
    {
        /// <summary>The Assets folder copied beside the binaries, without a trailing slash.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\') + "/Assets";

        static string persistent;

        /// <summary>A per-process folder under the system temp folder, made on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    persistent = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId).Replace('\\', '/');
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
            set { persistent = value; }
        }

        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;

        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "Game";
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>True once the program has called Quit; the host reads it (PlayerLoop.Reset clears it).</summary>
        public static bool quitRequested;

        /// <summary>The exit code passed to the last Quit call.</summary>
        public static int quitExitCode;

        /// <summary>Every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void Quit() { Quit(0); }

        public static void Quit(int exitCode)
        {
            quitRequested = true;
            quitExitCode = exitCode;
        }

        public static void OpenURL(string url) { openedURLs.Add(url); }
    }
}
