// Stand-in for UnityEngine's AudioSource and AudioClip: playback state by simulated time, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }
        /// <summary>Blank clips last one second.</summary>
        public float length { get; internal set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        float startTime; bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
