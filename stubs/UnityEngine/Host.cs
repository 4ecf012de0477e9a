// Stand-in for the Unity engine (UnityEngine): Host, the engine's own loop driven from outside
// (scenes, resources, frames, input, pause, reset), plus the internals behind it: the messages
// found by name through reflection, coroutines, end-of-frame Destroy and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, double at)> pendingDestroys = new List<(Object, double)>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;

        internal static string pendingLevel;
        internal static string levelName = "";
        internal static double time, levelStart;
        internal static float deltaTime;
        internal static int frameCount;

        public static float? Slider;
        public static List<string> Labels = new List<string>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        internal static Object Resource(string path) => resources.TryGetValue(path, out Object a) ? a : null;

        public static GameObject CreatePrefab(string path)
        {
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            go.prefabRoot = true;
            resources[path] = go;
            return go;
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.live && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            levelName = name;
            levelStart = time;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awakened && !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy) Awaken(b);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Input.downNow = Input.downNext;
            Input.downNext = false;
            Host.deltaTime = deltaTime * Time.timeScale;
            time += Host.deltaTime;

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // No LateUpdate is sent at any point in the frame, unlike Unity, which calls it after
            // every Update.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Runs(b) && b.started) Call(b, "Update");
            // FixedUpdate runs exactly once per frame, after Update and before coroutines,
            // whatever deltaTime is; Unity runs it on a fixed timestep, zero or more times per
            // frame, before Update.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Runs(b) && b.started) Call(b, "FixedUpdate");

            RunCoroutines();

            Labels.Clear();
            // OnGUI gets one call per frame with Labels cleared first, so Labels holds only this
            // frame's text; Unity calls OnGUI several times per frame, once for each GUI event
            // such as layout and repaint.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Runs(b) && b.started) Call(b, "OnGUI");

            foreach (var d in pendingDestroys.Where(d => d.at <= time + 1e-5).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
            Input.downNow = false;
        }

        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            Input.position = position;
            if (buttonDown) Input.downNext = true;
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.awakened && !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy)
                    Call(b, "OnApplicationPause", new object[] { paused });
        }

        public static void Reset(int seed = 0)
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            resources.Clear();
            methods.Clear();
            building = false;
            pendingLevel = null;
            levelName = "";
            time = levelStart = 0;
            deltaTime = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            Input.position = Vector3.zero;
            Input.downNext = Input.downNow = false;
            Application.targetFrameRate = -1;
            PlayerPrefs.ResetCache();
            Random.Reseed(seed);
            Slider = null;
            Labels = new List<string>();
        }

        static bool Runs(MonoBehaviour b) =>
            b.awakened && b.enabled && !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy;

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        // Calls the named method if the behaviour has it; a returned IEnumerator runs as a coroutine.
        // An exception is logged and the caller goes on.
        internal static void Call(MonoBehaviour b, string name, object[] args = null)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) args = null;
            else if (args == null) args = new[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
            try
            {
                if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) StartCoroutine(b, e);
            }
            catch (Exception e) { LogException(e, b.GetType().Name + "." + name); }
        }

        static void LogException(Exception e, string where)
        {
            string frame = e.StackTrace?.Split('\n')[0].Trim() ?? "";
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ") " + frame);
        }

        internal static void Awaken(MonoBehaviour b)
        {
            if (building) return;
            if (!b.awakened)
            {
                b.awakened = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.awakened || b.destroyed || !b.gameObject.live || !b.gameObject.activeInHierarchy) return;
            Call(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        // The object's activeInHierarchy turned to `on`: wake or disable its behaviours and those of
        // its children that follow it.
        internal static void Activation(GameObject go, bool on, bool top)
        {
            if (!top && !go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (on) Awaken(b);
                else if (b.awakened)
                {
                    if (b.enabled) Call(b, "OnDisable");
                    foreach (Coroutine co in coroutines)
                        if (co.owner == b) co.done = true;
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Activation(child.gameObject, on, false);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine up to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            co.lastFrame = frameCount;
            co.wakeAt = 0;
            co.www = null;
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e, co.owner.GetType().Name + " coroutine");
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other && !other.done) co.waitFor = other;
                else if (y is WaitForSeconds w) co.wakeAt = time + w.seconds;
                else if (y is WWW www) co.www = www;
                return;
            }
            co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (co.lastFrame == frameCount || (co.waitFor != null && !co.waitFor.done)
                    || (co.www != null && !co.www.isDone) || time + 1e-5 < co.wakeAt) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) pendingDestroys.Add((obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Farewell(go);
                go.transform.SetParentRaw(null);
                Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b) Farewell(b, b.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void Farewell(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) Farewell(b, active);
            foreach (Transform child in go.transform.children.ToArray()) Farewell(child.gameObject);
        }

        static void Farewell(MonoBehaviour b, bool active)
        {
            if (!b.awakened || b.destroyed) return;
            if (active && b.enabled) Call(b, "OnDisable");
            Call(b, "OnDestroy");
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            foreach (Component c in go.components) Forget(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) behaviours.Remove(b);
        }

        // ---- instantiate ----

        // Copies the object with its children and components. Field values are copied shallowly,
        // except references into the copied tree (remapped to the copies), arrays, lists and
        // dictionaries (new ones, elements remapped) and delegates (kept only for targets inside
        // the copy). [NonSerialized] fields keep the copy's own initial value.
        internal static GameObject CloneTree(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CopyObject(original, null, map, pairs);
            root.name = original.name + "(Clone)";
            root.transform.localPosition = position ?? original.transform.position;
            root.transform.localRotation = rotation ?? original.transform.rotation;
            foreach (var (from, to) in pairs)
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, CopyValue(f.GetValue(from), map));
            if (root.activeSelf) Activation(root, true, true);
            return root;
        }

        static GameObject CopyObject(GameObject src, GameObject parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, activeSelfValue = src.activeSelfValue };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) go.transform.SetParentRaw(parent.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.transform.children) CopyObject(child.gameObject, go, map, pairs);
            return go;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Delegate d:
                    Delegate result = null;
                    foreach (Delegate part in d.GetInvocationList())
                        if (part.Target != null && map.TryGetValue(part.Target, out object target))
                            result = Delegate.Combine(result, Delegate.CreateDelegate(d.GetType(), target, part.Method));
                    return result;
                case Array a when a.Rank == 1:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in list) newList.Add(CopyValue(x, map));
                    return newList;
                case IDictionary dict when v.GetType().IsGenericType:
                    var newDict = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) newDict[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                    return newDict;
                default:
                    return v;
            }
        }
    }
}
