// Stand-in for UnityEngine.Time (the engine is not available here): simulated clocks advanced by
// PlayerLoop.Step. "Realtime" values follow the simulated unscaled clock so that runs are repeatable.
namespace UnityEngine
{
    public partial class Time
    {
        static float s_TimeScale = 1f;
        internal static float s_LevelLoadTime;
        internal static bool s_InFixedStep;
        static float s_DeltaTime, s_FixedTime;

        public static float time { get; internal set; }
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime => s_FixedTime;
        public static float fixedUnscaledTime => s_FixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float smoothDeltaTime => s_DeltaTime;
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
        public static int renderedFrameCount => frameCount;
        public static float timeSinceLevelLoad => time - s_LevelLoadTime;
        public static int captureFramerate { get; set; }
        public static bool inFixedTimeStep => s_InFixedStep;

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            s_DeltaTime = dt * s_TimeScale;
            time += s_DeltaTime;
        }

        internal static void AdvanceFixed() => s_FixedTime += fixedDeltaTime;

        internal static void Reset()
        {
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
            s_DeltaTime = 0f;
            s_FixedTime = 0f;
            s_LevelLoadTime = 0f;
            s_InFixedStep = false;
            time = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
