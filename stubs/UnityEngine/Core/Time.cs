// Stand-in for UnityEngine.Time (the engine is not available here): simulated clocks advanced by
// PlayerLoop.Step.
namespace UnityEngine
{
    public partial class Time
    {
        static float s_TimeScale = 1f;
        internal static bool s_InFixedStep;
        static float s_DeltaTime;

        public static float time { get; internal set; }
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            // dt is scaled but not capped here, whereas Unity limits deltaTime to
            // Time.maximumDeltaTime.
            s_DeltaTime = dt * s_TimeScale;
            time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
            s_DeltaTime = 0f;
            s_InFixedStep = false;
            time = 0f;
            frameCount = 0;
        }
    }
}
