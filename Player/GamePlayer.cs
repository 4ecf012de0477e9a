// The start program's core: Unity's player part (scenes, prefabs, taps) for the game on the engine
// stand-in. Setup/Boot start it; Command plays one typed line; Step runs frames of a fixed dt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static partial class GamePlayer
{
	// Roots of the scene objects the builders made, to find objects that are inactive.
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Setup(int seed = 0)
	{
		Host.Reset(seed);
		roots.Clear();
		Host.RegisterScene("first", BuildFirst);
		Host.RegisterScene("splash", BuildSplash);
		Host.RegisterScene("Main", BuildMain);
		RegisterPrefabs();
	}

	// A launch seeds Random from the clock, as Unity's does.
	public static void Boot()
	{
		Setup(Environment.TickCount);
		Host.LoadScene("first");
	}

	// One frame at the game's frame rate (UIMain sets 30).
	public static float Dt => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);

	public static void Step(float seconds, float dt)
	{
		int frames = (int)Math.Round(seconds / dt);
		for (int i = 0; i < frames; i++) Host.Frame(dt);
	}

	// One typed command; false on quit.
	public static bool Command(string line)
	{
		string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		string rest = line.Trim().Substring(a[0].Length).Trim();
		float s;
		switch (a[0])
		{
			case "quit":
				return false;
			case "wait":
				if (a.Length == 2 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s)) Step(s, Dt);
				else Console.WriteLine("usage: wait SECONDS");
				break;
			case "tap":
				Tap(rest);
				break;
			case "drag":
				float dx, dy;
				if ((a.Length == 4 || a.Length == 5) && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
					&& float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)
					&& float.TryParse(a[3], NumberStyles.Float, CultureInfo.InvariantCulture, out s)) Drag(dx, dy, s, a.Length == 5 ? a[4] : null);
				else Console.WriteLine("usage: drag DX DY SECONDS [NAME]");
				break;
			case "send":
				if (a.Length == 3 || a.Length == 4) Send(a[1], a[2], a.Length == 4 ? a[3] : null);
				else Console.WriteLine("usage: send NAME METHOD [ARG]");
				break;
			case "show":
				Show(rest);
				break;
			case "pause":
				Host.Pause(true);
				break;
			case "resume":
				Host.Pause(false);
				break;
			default:
				Console.WriteLine("unknown command: " + a[0]);
				break;
		}
		return true;
	}

	// An active object by name, else any live object of the scene (inactive ones too).
	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null) return go;
		foreach (GameObject root in roots)
		{
			if (root == null) continue;
			Transform t = Search(root.transform, name);
			if (t != null) return t.gameObject;
		}
		return null;
	}

	static Transform Search(Transform t, string name)
	{
		if (t.name == name) return t;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = Search(t.GetChild(i), name);
			if (found != null) return found;
		}
		return null;
	}

	// UI objects are NGUI widgets or lie under a panel.
	static bool IsUI(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<UIWidget>() != null || t.GetComponent<UIPanel>() != null) return true;
		return false;
	}

	// The object that room touches fall through to: the one holding UIMain.
	static GameObject RoomReceiver()
	{
		GameObject go = Find("UICamera");
		return go != null && go.GetComponent<UIMain>() != null ? go : null;
	}

	static void Touch(Vector2 pos, GameObject current, Vector2 delta)
	{
		UICamera.currentTouch.pos = pos;
		UICamera.currentTouch.delta = delta;
		UICamera.currentTouch.current = current;
		GameObject ui = Find("UICamera");
		if (ui != null) UICamera.currentCamera = ui.GetComponent<Camera>();
	}

	static void Press(GameObject go, Vector2 pos)
	{
		Touch(pos, go, Vector2.zero);
		go.SendMessage("OnPress", true);
		go.SendMessage("OnClick");
		go.SendMessage("OnPress", false);
	}

	// NGUI touches a widget only while its collider is on and it is visible; a room object where the
	// room view shows it.
	static bool Tappable(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		Vector2 pos;
		if (!IsUI(go)) return RoomPoint(go, out pos);
		Collider col = go.GetComponent<Collider>();
		UIWidget w = go.GetComponent<UIWidget>();
		return col != null && col.enabled && (w == null || w.alpha > 0.001f);
	}

	// The screen point of a visible part of a room object (its collider box, middle first), if any.
	static bool RoomPoint(GameObject go, out Vector2 pos)
	{
		pos = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Camera cam = Camera.main;
		if (cam == null) return true;
		BoxCollider box = go.GetComponent<BoxCollider>();
		foreach (float k in new[] { 0f, 0.25f, -0.25f, 0.45f, -0.45f })
		{
			Vector3 p = box == null ? go.transform.position : go.transform.TransformPoint(box.center + new Vector3(0f, box.size.y * k, 0f));
			Vector3 v = cam.WorldToViewportPoint(p);
			if (v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1)
			{
				pos = new Vector2(v.x * Screen.width, v.y * Screen.height);
				return true;
			}
		}
		return false;
	}

	// Of several objects with the name (fires, goods, ghosts), the first that takes a touch.
	static GameObject FindTappable(string name)
	{
		GameObject first = Find(name);
		if (first == null || Tappable(first)) return first;
		foreach (string tag in new[] { "fire", "mayoke", "namakubi_effect", "ghost" })
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
				if (go.name == name && Tappable(go)) return go;
		return first;
	}

	// NGUI's UI Root sits at the origin with one unit per pixel from the screen's center.
	static Vector2 UIPoint(GameObject go) => new Vector2(Screen.width / 2f + go.transform.position.x, Screen.height / 2f + go.transform.position.y);

	// The shown UI objects whose collider lies under the screen point.
	static List<GameObject> UIUnder(Vector2 pos)
	{
		List<GameObject> under = new List<GameObject>();
		foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
		{
			Vector3 l = box.transform.InverseTransformPoint(new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, box.transform.position.z)) - box.center;
			if (IsUI(box.gameObject) && Tappable(box.gameObject) && Math.Abs(l.x) <= box.size.x / 2 && Math.Abs(l.y) <= box.size.y / 2) under.Add(box.gameObject);
		}
		return under;
	}

	// An open window's full-screen backdrop collider lies over all that is outside the window and over
	// the window's parts behind it (a greater z), so a touch meant for those lands on it: the window,
	// if one is open and go lies outside it or behind its backdrop.
	static GameObject BlockingWindow(GameObject go)
	{
		foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
		{
			Transform window = box.transform.parent;
			if (box.enabled && box.size.x >= Screen.width && box.size.y >= Screen.height && IsUI(box.gameObject) && (!go.transform.IsChildOf(window) || go.transform.position.z > box.transform.position.z))
				return window.gameObject;
		}
		return null;
	}

	// Whether the touch reaches go; if not, says so.
	static bool Reaches(string command, GameObject go)
	{
		GameObject window = BlockingWindow(go);
		if (window != null) Console.WriteLine(command + ": the open window " + window.name + " takes the touch");
		return window == null;
	}

	static void Tap(string name)
	{
		GameObject go = FindTappable(name);
		if (go == null) { Console.WriteLine("tap: no object named " + name); return; }
		if (!go.activeInHierarchy) { Console.WriteLine("tap: " + name + " is not shown"); return; }
		if (!Tappable(go)) { Console.WriteLine("tap: " + name + (IsUI(go) ? " takes no touch now" : " is not in view")); return; }
		if (!Reaches("tap", go)) return;
		Vector2 pos;
		if (IsUI(go))
		{
			pos = UIPoint(go);
			Host.SetMouse(pos, true);
			Press(go, pos);
		}
		else
		{
			// A touch in the room: NGUI hands it on to UIMain, which raycasts at the mouse position.
			RoomPoint(go, out pos);
			Host.SetMouse(pos, true);
			GameObject ui = RoomReceiver();
			if (ui != null) Press(ui, pos);
		}
		Host.Frame(Dt);
	}

	// A finger pressed on the room (or on the named UI object), moved by (dx, dy) pixels over the
	// given seconds, then lifted. From a named object, as NGUI does: that object is pressed, each UI
	// object the finger enters gets OnDragOver with it, and the release goes to it.
	static void Drag(float dx, float dy, float seconds, string name)
	{
		GameObject ui = name == null ? RoomReceiver() : FindTappable(name);
		if (ui == null) { Console.WriteLine(name == null ? "drag: no room here" : "drag: no object named " + name); return; }
		if (name != null && (!IsUI(ui) || !Tappable(ui))) { Console.WriteLine("drag: " + name + " takes no touch now"); return; }
		if (!Reaches("drag", ui)) return;
		Vector2 pos = name == null ? new Vector2(Screen.width / 2f, Screen.height / 2f) : UIPoint(ui);
		Touch(pos, ui, Vector2.zero);
		ui.SendMessage("OnPress", true);
		List<GameObject> over = UIUnder(pos);
		int frames = Math.Max(1, (int)Math.Round(seconds / Dt));
		Vector2 delta = new Vector2(dx / frames, dy / frames);
		for (int i = 0; i < frames; i++)
		{
			pos = new Vector2(pos.x + delta.x, pos.y + delta.y);
			Touch(pos, ui, delta);
			ui.SendMessage("OnDrag", delta);
			if (name != null)
			{
				List<GameObject> now = UIUnder(pos);
				foreach (GameObject go in now) if (!over.Contains(go)) go.SendMessage("OnDragOver", ui);
				over = now;
			}
			Host.Frame(Dt);
		}
		ui.SendMessage("OnPress", false);
		Host.Frame(Dt);
	}

	// What an NGUI button's wiring does, typed: the method on the named object's components.
	static void Send(string name, string method, string arg)
	{
		GameObject go = Find(name);
		if (go == null) { Console.WriteLine("send: no object named " + name); return; }
		object value = null;
		if (arg != null)
		{
			int i;
			float f;
			if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) value = i;
			else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) value = f;
			else value = arg;
		}
		Call(go, method, value);
	}

	// Calls the method on the object's components, as a button's event delegate does (on an
	// inactive window too).
	internal static void Call(GameObject go, string method, object value)
	{
		bool found = false;
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = null;
			for (Type t = b.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == method && c.GetParameters().Length == (value == null ? 0 : 1)) { m = c; break; }
			if (m == null) continue;
			found = true;
			try
			{
				object[] args = value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				if (m.Invoke(b, args) is System.Collections.IEnumerator e) b.StartCoroutine(e);
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine("send: " + go.name + "." + method + " failed: " + inner.GetType().Name + ": " + inner.Message);
			}
		}
		if (!found) Console.WriteLine("send: " + go.name + " has no " + method);
	}

	static void Show(string name)
	{
		GameObject go = Find(name);
		if (go == null) { Console.WriteLine("show: no object named " + name); return; }
		UILabel label = go.GetComponent<UILabel>();
		Console.WriteLine(name + ": " + (go.activeInHierarchy ? "shown" : "hidden") + (label != null ? ", text \"" + label.text + "\"" : ""));
	}
}

// NGUI wiring of a scene's button: a tap (OnClick) calls the method on the target's components
// (a prefab's button names its scene target instead).
public class ButtonWiring : MonoBehaviour
{
	public GameObject target;
	public string targetName;
	public string method;

	void OnClick()
	{
		GamePlayer.Call(target != null ? target : GameObject.Find(targetName), method, null);
	}
}
