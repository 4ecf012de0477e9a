// Stand-in for the Unity engine (UnityEngine): Object (destroyed objects compare equal to null,
// Destroy, Instantiate, DontDestroyOnLoad) and GameObject (hierarchy, activity, tags, components,
// SendMessage). The engine loop behind them is in Host.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame (or t seconds later).
        public static void Destroy(Object obj, float t = 0f) => Host.QueueDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        // The components of the type on active objects.
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are collected, so FindObjectsOfType(typeof(GameObject)) gives an
            // empty array in this stub, while Unity returns the active GameObjects.
            var found = new List<Object>();
            foreach (GameObject go in Host.objects)
                if (go.live && go.activeInHierarchy) found.AddRange(go.components.FindAll(type.IsInstanceOfType));
            return found.ToArray();
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // A null original gives null here, while Unity's Instantiate throws an
            // ArgumentException instead.
            if (original == null) return null;
            if (original is GameObject go) return Host.CloneTree(go, position, rotation);
            if (original is Component c)
                return Host.CloneTree(c.gameObject, position, rotation).components[c.gameObject.components.IndexOf(c)];
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool prefabRoot;   // root of an object tree kept outside the scene (Host.CreatePrefab)
        internal bool keepOnLoad;   // DontDestroyOnLoad

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Host.behaviours.Add(b);
        }

        // In the running scene: not destroyed and not part of a prefab.
        internal bool live => !destroyed && !transform.root.gameObject.prefabRoot;

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (live && was != activeInHierarchy) Host.Activation(this, value, true);
        }

        // Active objects only; "a/b" finds child b of an object named a.
        public static GameObject Find(string name)
        {
            int slash = name.TrimStart('/').IndexOf('/');
            foreach (GameObject go in Host.objects)
            {
                if (!go.live || !go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == name) return go;
                    continue;
                }
                string path = name.TrimStart('/');
                if (go.name != path.Substring(0, slash) || (name.StartsWith("/") && go.transform.parent != null)) continue;
                Transform t = go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined just matches nothing here, giving an empty array (and
            // null from FindGameObjectWithTag). Unity throws a UnityException for an undefined
            // tag, and also when one is assigned, which the plain tag field never checks.
            var found = new List<GameObject>();
            foreach (GameObject go in Host.objects)
                if (go.tag == tag && go.live && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (c is MonoBehaviour b && live && activeInHierarchy) Host.Awaken(b);
            return c;
        }

        // Calls the method on every MonoBehaviour of this object (disabled ones too, as Unity does);
        // an inactive object gets nothing.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                    Host.Call(b, methodName, value == null ? null : new[] { value });
        }

        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Light light => GetComponent<Light>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
    }
}
