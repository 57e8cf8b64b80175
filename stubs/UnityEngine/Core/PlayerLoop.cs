// Stand-in for the engine's frame loop (the engine is not available here): the host calls PlayerLoop to run
// frames. One Step = input edges, pending Start, FixedUpdate and physics (once per step, skipped while
// timeScale is 0), mouse events, Update, coroutines and invokes that are due, LateUpdate, OnGUI, end-of-frame
// coroutines, pending destroys, pending scene loads. Before each Step it waits up to 100 ms of real time for
// WWW requests in flight, so a local server's answer lands within a frame while timeouts count game time.
using System;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Runs one frame of deltaTime (unscaled) seconds.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            WWW.WaitInFlight(100);
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            Engine.RunPendingStarts();

            if (Time.timeScale > 0f)
            {
                Time.s_InFixedStep = true;
                try
                {
                    Engine.RunFrameMessage("FixedUpdate");
                    Physics.Step();
                    Coroutines.Run(Coroutine.Wait.FixedUpdate);
                }
                finally { Time.s_InFixedStep = false; }
                Engine.RunPendingStarts();
            }

            MouseEvents.Run();
            Engine.RunFrameMessage("Update");
            Invokes.Run();
            Coroutines.RunUpdate();
            Engine.RunFrameMessage("LateUpdate");
            Engine.RunFrameMessage("OnGUI");
            Coroutines.Run(Coroutine.Wait.EndOfFrame);
            Engine.RunPendingDestroys();
            SceneManagement.SceneManager.RunPendingLoads();
        }

        /// <summary>Runs frames of deltaTime until seconds (unscaled) have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / deltaTime - 1e-4));
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        /// <summary>Runs frames until condition holds (checked before each frame); false if maxSeconds pass first.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f, float deltaTime = 0.02f)
        {
            float elapsed = 0f;
            while (!condition())
            {
                if (elapsed >= maxSeconds - 1e-4f) return false;
                Step(deltaTime);
                elapsed += deltaTime;
            }
            return true;
        }

        /// <summary>Forgets every object (no messages), clocks, input, scenes, invokes, coroutines and saved prefs;
        /// the active scene becomes sceneName.</summary>
        public static void Reset(string sceneName = "")
        {
            Engine.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            MouseEvents.Reset();
            SceneManagement.SceneManager.Reset(sceneName);
            PlayerPrefs.DeleteAll();
            Application.quitRequested = false;
            Application.quitExitCode = 0;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        }
    }
}
