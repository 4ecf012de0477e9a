// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. Nothing is drawn: labels are
// appended to Host.Labels and the slider returns Host.Slider when the host has set it.
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Box(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { Host.Labels.Add(text); }
        public static float HorizontalSlider(float value, float leftValue, float rightValue) => Host.Slider ?? value;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class GUIText : Behaviour
    {
        public int fontSize;
    }

    public static class Handheld
    {
        public static void Vibrate() { System.Console.WriteLine("Handheld.Vibrate: the device was asked to vibrate"); }
    }
}
