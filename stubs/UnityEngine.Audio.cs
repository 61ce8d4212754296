// Stand-in for the Unity engine: audio (clips, sources that keep their state; playing prints "Sound: NAME").
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }

        public bool LoadAudioData() => true;
    }

    /// <summary>
    /// The audio clock: unscaled seconds since the start.
    /// </summary>
    public static class AudioSettings
    {
        public static double dspTime => Time.unscaledTime;
    }

    /// <summary>
    /// The playhead runs on the audio clock from Play or a scheduled start, stops at the clip's end
    /// unless looping, and holds while paused.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool playing, paused;
        private double startTime;
        private float heldTime;
        private float vol = 1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float pitch { get; set; } = 1f;
        public float volume { get => vol; set => vol = Mathf.Clamp(value, 0f, 1f); }

        public float time => Position();

        public int timeSamples
        {
            get => clip != null ? (int)(time * clip.frequency) : 0;
            set
            {
                heldTime = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f;
                startTime = AudioSettings.dspTime - heldTime;
            }
        }

        public bool isPlaying
        {
            get
            {
                Position();
                return playing;
            }
        }

        public void Play() => PlayScheduled(AudioSettings.dspTime);

        /// <summary>
        /// Prints the sound at once; the playhead starts moving at the given audio clock time.
        /// </summary>
        public void PlayScheduled(double time)
        {
            startTime = time;
            heldTime = 0f;
            playing = true;
            paused = false;
            Console.WriteLine("Sound: " + (clip != null ? clip.name : ""));
        }

        public void Stop()
        {
            playing = paused = false;
            heldTime = 0f;
        }

        public void Pause()
        {
            heldTime = Position();
            if (!playing)
                return;
            paused = true;
            playing = false;
        }

        public void UnPause()
        {
            if (!paused)
                return;
            startTime = AudioSettings.dspTime - heldTime;
            paused = false;
            playing = true;
        }

        /// <summary>
        /// The playhead in seconds; a clip that has run past its end without loop stops here.
        /// </summary>
        private float Position()
        {
            if (!playing)
                return heldTime;
            float t = (float)Math.Max(0.0, AudioSettings.dspTime - startTime);
            float length = clip != null ? clip.length : 0f;
            if (t < length)
                return t;
            if (loop && length > 0f)
                return t % length;
            playing = false;
            return heldTime = 0f;
        }
    }
}
