// Stand-in for Unity's audio: clips have a name and a length, a source "plays" a clip for its length
// on scaled game time and sounds nothing, the listener holds the global volume.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }

        /// <summary>Length in seconds (0 for a placeholder loaded from Resources).</summary>
        public float length { get; set; }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public int samples => (int)(length * frequency);

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f) { channels = channels, frequency = frequency };
        }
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
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;

        /// <summary>Clips started with PlayOneShot, in order (a host can check what was heard).</summary>
        public readonly System.Collections.Generic.List<AudioClip> oneShots = new System.Collections.Generic.List<AudioClip>();

        float Rate => Mathf.Abs(pitch) < 1e-6f ? 0f : Mathf.Abs(pitch);

        float Elapsed => (paused ? pausedAt : Time.time - startTime) * Rate;

        bool ClipRunning()
        {
            if (!playing || clip == null) return false;
            if (loop && clip.length > 0f) return true;
            if (Elapsed >= clip.length) playing = false;
            return playing;
        }

        /// <summary>True while the clip plays (until its length has passed on scaled time) or a one-shot does.</summary>
        public bool isPlaying => (ClipRunning() && !paused) || Time.time < oneShotEnd;

        /// <summary>Playback position in seconds.</summary>
        public float time
        {
            get
            {
                if (!ClipRunning()) return 0f;
                float t = Elapsed;
                return loop && clip.length > 0f ? t % clip.length : Mathf.Min(t, clip.length);
            }
            set
            {
                float t = Mathf.Max(0f, value) / (Rate > 0f ? Rate : 1f);
                if (paused) pausedAt = t; else startTime = Time.time - t;
            }
        }

        // The object model sends these when the source's object becomes active or inactive.
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { Stop(); }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            startTime = Time.time;
        }

        public void Play(ulong delay) { Play(); }

        public void PlayDelayed(float delay)
        {
            Play();
            startTime = Time.time + delay;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            oneShots.Add(clip);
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

        public void UnPause()
        {
            if (!paused) return;
            startTime = Time.time - pausedAt;
            paused = false;
        }
    }
}
