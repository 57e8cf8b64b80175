// Stand-in for UnityEngine.Application: the data path beside the binaries, and a record of Quit calls
// that a host can read (nothing quits).
using System;

namespace UnityEngine
{
    public static partial class Application
    {
        /// <summary>The Assets folder copied beside the binaries, without a trailing slash.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\') + "/Assets";

        /// <summary>True once the program has called Quit; the host reads it (PlayerLoop.Reset clears it).</summary>
        public static bool quitRequested;

        /// <summary>The exit code passed to the last Quit call.</summary>
        public static int quitExitCode;

        public static void Quit() { Quit(0); }

        public static void Quit(int exitCode)
        {
            quitRequested = true;
            quitExitCode = exitCode;
        }
    }
}
