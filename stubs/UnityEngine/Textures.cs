// Stand-in for the Unity engine (UnityEngine): texture assets (sizes only, no pixels), materials and skyboxes.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Cubemap : Texture
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material() { }
        public Material(Material source)
        {
            name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        Material shared = new Material();
        int materialOwner;

        // As in Unity, the first use of material gives this renderer its own copy, so a renderer
        // instantiated from a prefab never changes the prefab's material.
        public Material material
        {
            get
            {
                int me = RuntimeHelpers.GetHashCode(this);
                if (materialOwner != me) { shared = new Material(shared); materialOwner = me; }
                return shared;
            }
            set { shared = value; materialOwner = RuntimeHelpers.GetHashCode(this); }
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }
}
