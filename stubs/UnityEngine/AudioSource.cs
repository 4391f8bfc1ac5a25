// Stands in for Unity's AudioSource: nothing is heard; clip, volume and whether it plays are kept.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        private bool playing;
        private bool paused;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        // With no clip lengths, a sound plays until it is stopped or paused.
        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            if (isActiveAndEnabled)
            {
                playing = m_Clip != null;
                paused = false;
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>
        /// volumeScale is ignored here, while Unity scales the one-shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (isActiveAndEnabled && clip != null)
            {
                playing = true;
            }
        }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void UnPause()
        {
            if (paused)
            {
                playing = true;
                paused = false;
            }
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        internal override void TurnOff()
        {
            Stop();
        }
    }
}
