// Stand-in for the Unity engine (UnityEngine): sound clips and sources. Nothing is heard; a source
// only keeps its settings and whether it is playing; a one-shot clip is printed.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { System.Console.WriteLine("AudioSource.PlayClipAtPoint: the device was asked to play " + (clip == null ? "no clip" : clip.name)); }
    }
}
