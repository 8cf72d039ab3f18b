// Stand-in for the game engine (UnityEngine): audio clips and sources with play state and clock (no sound).
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        AudioClip() { }
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        // A blank placeholder clip has no samples: its length is unknown (0) and it plays until stopped.
        public float length => frequency > 0 ? (float)samples / frequency : 0;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public class AudioListener : Behaviour { }

    // The clock runs on the engine's Time.time while playing.
    public class AudioSource : Behaviour
    {
        float m_Volume = 1f, m_Offset, m_Start;
        bool m_Playing, m_Paused;
        public AudioClip clip { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }

        float Len => clip ? clip.length : 0;
        float Elapsed => m_Offset + (m_Playing && !m_Paused ? (Time.time - m_Start) * pitch : 0);
        bool Ended => m_Playing && !loop && Len > 0 && Elapsed >= Len;
        public bool isPlaying => m_Playing && !m_Paused && !Ended;
        public float time
        {
            get { if (Ended) return 0; float t = Elapsed; return Len > 0 && loop ? t % Len : t; }
            set { m_Offset = Math.Max(0, value); m_Start = Time.time; }
        }
        // Starts from the time set before (0 after Stop); restarts when already playing; resumes when paused.
        public void Play()
        {
            if (!clip) { m_Playing = false; return; }
            if ((m_Playing && !m_Paused) || Ended) m_Offset = 0;
            m_Playing = true; m_Paused = false; m_Start = Time.time;
        }
        public void Stop() { m_Playing = m_Paused = false; m_Offset = 0; }
        public void Pause() { if (isPlaying) { m_Offset = Elapsed; m_Paused = true; } }
        public void UnPause() { if (m_Paused) { m_Paused = false; m_Start = Time.time; } }
    }
}
