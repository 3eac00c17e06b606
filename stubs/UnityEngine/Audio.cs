// Stands in for Unity's engine: AudioClip, AudioSource and AudioListener (they keep their state and sound nothing; time runs unscaled, as audio does).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>A clip with no file behind it stands for one second of sound.</summary>
        public int samples { get; private set; } = 44100;
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public float length => frequency == 0 ? 0 : (float)samples / frequency;
        /// <summary>
        /// The stream flag is ignored in this stub, while in Unity it chooses a streamed clip
        /// instead of one whose samples are held in memory.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioSource : Behaviour, IShownState
    {
        public AudioClip clip { get; set; }
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        float vol = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;

        bool playing, paused;
        float startAt, pausedAt, oneShotEnd = -1;
        string oneShotName;

        float Now => Time.unscaledTime;
        float Span(AudioClip c) => c.length / Math.Max(Math.Abs(pitch), 1e-3f);
        public float time
        {
            get { if (!playing || clip == null) return 0; float t = ((paused ? pausedAt : Now) - startAt) * Math.Abs(pitch); return loop ? (clip.length > 0 ? t % clip.length : 0) : Math.Min(t, clip.length); }
            set { if (clip != null) startAt = (paused ? pausedAt : Now) - value / Math.Max(Math.Abs(pitch), 1e-3f); }
        }
        public bool isPlaying
        {
            get
            {
                if (paused) return false;
                if (oneShotEnd >= 0 && Now < oneShotEnd) return true;
                if (!playing || clip == null) return false;
                if (!loop && Now - startAt >= Span(clip)) playing = false;
                return playing;
            }
        }

        public void Play() { if (clip == null) return; playing = true; paused = false; startAt = Now; }
        public void Play(ulong delay) => PlayDelayed(delay / 44100f);
        public void PlayDelayed(float delay) { if (clip == null) return; playing = true; paused = false; startAt = Now + delay; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        /// <summary>
        /// volumeScale is ignored in this stub, unlike Unity, which scales the one-shot's loudness
        /// by it. Only the clip's name and end time are kept.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            oneShotName = c.name;
            oneShotEnd = Math.Max(oneShotEnd, Now + Span(c));
        }
        public void Stop() { playing = paused = false; oneShotEnd = -1; }
        public void Pause() { if (!playing || paused) return; paused = true; pausedAt = Now; }
        public void UnPause() { if (!paused) return; paused = false; startAt += Now - pausedAt; }
        /// <summary>
        /// Unlike Unity, no temporary object with its own AudioSource is made here. The call only
        /// writes a log line, and the position and volume are ignored.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { if (c != null) Debug.Log("PlayClipAtPoint " + c.name); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) => PlayClipAtPoint(c, position);

        public string ShownState
        {
            get
            {
                if (!isPlaying) return null;
                bool main = playing && clip != null && (loop || Now - startAt < Span(clip));
                string s = main ? clip.name : oneShotName;
                return "sound " + s + (mute ? " (muted)" : "");
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
