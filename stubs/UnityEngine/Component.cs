// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour, the yield
// instructions of coroutines and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);

        public AudioSource audio => go.audio;
        public Renderer renderer => go.renderer;
        public Light light => go.light;
        public Camera camera => go.camera;
        public Collider collider => go.collider;
        public Animation animation => go.animation;
        public GUITexture guiTexture => go.guiTexture;
        public GUIText guiText => go.guiText;
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (this is MonoBehaviour b) Host.EnabledChanged(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;

        /// <summary>
        /// The routine runs at once up to its first yield even when the object is inactive; Unity
        /// refuses to start a coroutine on an inactive object and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int lastFrame;
        internal double wakeAt;
        internal WWW www;
        internal Coroutine waitFor;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped; Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    // AddComponent adds the required component first when the object lacks it.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
