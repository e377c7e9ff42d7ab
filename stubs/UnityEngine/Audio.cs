// Stand-in for Unity's AudioClip and AudioSource: nothing is heard; a source keeps its settings
// and plays a clip for the clip's length (a looping source until it is stopped).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Seconds; a clip whose sound data is not decoded here has length 0.
        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private float m_StartTime;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null)
                {
                    return false;
                }
                return loop || Time.unscaledTime - m_StartTime < clip.length;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.unscaledTime;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
