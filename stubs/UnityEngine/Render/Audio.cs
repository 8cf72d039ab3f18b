// Stand-in for the game engine (UnityEngine): audio clips and sources with play state and clock (no sound).
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear }

    // Clips are blank placeholders: no samples, so a clip plays until stopped.
    public class AudioClip : Object
    {
        AudioClip() { }
    }

    public class AudioListener : Behaviour { }

    // The clock runs on the engine's Time.time while playing.
    public class AudioSource : Behaviour
    {
        float m_Volume = 1f, m_Offset, m_Start;
        bool m_Playing, m_Paused;
        public AudioClip clip { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }

        float Elapsed => m_Offset + (m_Playing && !m_Paused ? Time.time - m_Start : 0);
        public bool isPlaying => m_Playing && !m_Paused;
        public float time
        {
            get => Elapsed;
            set { m_Offset = Math.Max(0, value); m_Start = Time.time; }
        }
        // Does nothing on a disabled source or one whose object is inactive. Starts from the time set before (0 after Stop); restarts when already playing; resumes when paused.
        public void Play()
        {
            if (!clip || !enabled || !gameObject.activeInHierarchy) { m_Playing = false; return; }
            if (m_Playing && !m_Paused) m_Offset = 0;
            m_Playing = true; m_Paused = false; m_Start = Time.time;
        }
        public void Stop() { m_Playing = m_Paused = false; m_Offset = 0; }
        public void Pause() { if (isPlaying) { m_Offset = Elapsed; m_Paused = true; } }
    }
}
