// Stand-in for Unity's audio: clips have a name and a length, a source "plays" a clip for its length
// on scaled game time and sounds nothing, the listener holds the global volume.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        /// <summary>Length in seconds (0 for a placeholder loaded from Resources).</summary>
        public float length { get; set; }
    }

    public partial class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public partial class AudioSource : Behaviour
    {
        AudioClip clipField;
        bool playing, paused;
        float startTime, pausedAt;
        float oneShotEnd = -1f;

        /// <summary>The clip to play; changing it stops the one playing, as in Unity.</summary>
        public AudioClip clip
        {
            get { return clipField; }
            set
            {
                if (!ReferenceEquals(value, clipField)) { playing = false; paused = false; }
                clipField = value;
            }
        }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        float Elapsed => paused ? pausedAt : Time.time - startTime;

        bool ClipRunning()
        {
            if (!playing || clip == null) return false;
            if (loop && clip.length > 0f) return true;
            if (Elapsed >= clip.length) playing = false;
            return playing;
        }

        /// <summary>True while the clip plays (until its length has passed on scaled time) or a one-shot does.</summary>
        public bool isPlaying => (ClipRunning() && !paused) || Time.time < oneShotEnd;

        // The object model sends these when the source's object becomes active or inactive.
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { Stop(); }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            startTime = Time.time;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            oneShotEnd = -1f;
        }

        public void Pause()
        {
            if (!ClipRunning() || paused) return;
            pausedAt = Time.time - startTime;
            paused = true;
        }
    }
}
