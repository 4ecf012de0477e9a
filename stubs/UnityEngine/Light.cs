// Stand-in for the Unity engine (UnityEngine): a light; it only keeps its settings.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
        public Texture cookie;
    }
}
