// Stand-in for Unity's audio components: no sound is made, the state is kept.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour { }
}
