/*
 * Loads the scene named Target in one of three ways: after a click on the object, after any left
 * mouse press when OnScreenClickLoad is set, or after LoadTime seconds when OnTimeLoad is set.
 * Every path goes through _LoadScene, which does nothing until AllowTime seconds have passed. A
 * timer shorter than AllowTime therefore loads nothing.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {
	public string Target;

	public bool OnClickLoad;
	public bool OnScreenClickLoad;
	public bool OnTimeLoad;

	public float LoadTime;

	public float AllowTime;

	float timer;
	bool allowed;

	void Start () {
		if(AllowTime <= 0f) allowed = true;
		else StartCoroutine(AllowWait());

		if(OnTimeLoad) StartCoroutine(OnTimer());
	}

	IEnumerator OnTimer () {
		yield return new WaitForSeconds(LoadTime);
		_LoadScene();
	}

	IEnumerator AllowWait () {
		yield return new WaitForSeconds(AllowTime);
		allowed = true;
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) && OnScreenClickLoad) _LoadScene();
	}

	void OnClick () {
		if(OnClickLoad) _LoadScene();
	}

	void OnMouseUpAsButton () {
		if(OnClickLoad) _LoadScene();
	}

	void _LoadScene () {
		if(allowed) Application.LoadLevel(Target);
	}
}
