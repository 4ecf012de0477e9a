// Stand-in for NGUI (a Unity UI add-on): the tweens (UITweener, TweenAlpha, TweenScale, TweenPosition).
// A tween runs in Update while enabled, from `from` to `to` over `duration` seconds of game time; at the end it
// sends callWhenFinished to eventReceiver (when both are set) and disables itself. Enabled again, it restarts.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	protected float factor;
	bool finished;

	protected abstract void Sample(float t);

	protected void Restart()
	{
		factor = 0f;
		finished = false;
	}

	protected void Update()
	{
		if (finished)
			Restart();
		factor = duration > 0f ? Mathf.Min(1f, factor + Time.deltaTime / duration) : 1f;
		Sample(factor);
		if (factor >= 1f)
		{
			finished = true;
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished);
		}
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = value;
		}
	}

	protected override void Sample(float t)
	{
		value = from + (to - from) * t;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha ta = go.GetComponent<TweenAlpha>();
		if (ta == null) ta = go.AddComponent<TweenAlpha>();
		ta.from = ta.value;
		ta.to = alpha;
		ta.duration = duration;
		ta.Restart();
		ta.enabled = true;
		return ta;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float t)
	{
		transform.localScale = Vector3.Lerp(from, to, t);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t)
	{
		transform.localPosition = Vector3.Lerp(from, to, t);
	}
}
