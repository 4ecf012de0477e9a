// Stand-in for iTween (a Unity tweening add-on): MoveTo, RotateTo, ScaleTo and ShakeRotation on a GameObject,
// with the keys the game passes (x, y, z, time, easetype, islocal). Each call adds an iTween component to the target
// that advances with game time in Update and removes itself when done; a newer tween of the same kind replaces it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad }

	enum Kind { Move, Rotate, Scale, Shake }

	Kind kind;
	bool isLocal;
	EaseType ease;
	float time;
	float elapsed;
	Vector3 start;
	Vector3 target;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

	static void Launch(GameObject go, Hashtable args, Kind kind)
	{
		foreach (iTween old in go.GetComponents<iTween>())
		{
			if (old.kind == kind)
			{
				old.enabled = false;
				Destroy(old);
			}
		}
		iTween t = go.AddComponent<iTween>();
		t.kind = kind;
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.start = t.Read();
		Vector3 v = kind == Kind.Shake ? Vector3.zero : t.start;
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		t.target = v;
	}

	Vector3 Read()
	{
		switch (kind)
		{
			case Kind.Move: return isLocal ? transform.localPosition : transform.position;
			case Kind.Scale: return transform.localScale;
			default: return isLocal ? transform.localEulerAngles : transform.eulerAngles;
		}
	}

	void Write(Vector3 v)
	{
		switch (kind)
		{
			case Kind.Move: if (isLocal) transform.localPosition = v; else transform.position = v; break;
			case Kind.Scale: transform.localScale = v; break;
			default: if (isLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
		}
	}

	static float Angle(float from, float to, float t)
	{
		float d = ((to - from) % 360f + 540f) % 360f - 180f;
		return from + d * t;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Min(1f, elapsed / time) : 1f;
		float e = ease == EaseType.easeInQuad ? t * t : t;
		if (kind == Kind.Move || kind == Kind.Scale)
			Write(Vector3.Lerp(start, target, e));
		else if (kind == Kind.Rotate)
			Write(new Vector3(Angle(start.x, target.x, e), Angle(start.y, target.y, e), Angle(start.z, target.z, e)));
		else
			// The shake swings back and forth, dying away, and lands on the starting rotation.
			Write(start + target * (Mathf.Sin(elapsed * 60f) * (1f - t)));
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
		}
	}
}
