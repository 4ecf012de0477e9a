/*
 * Plays clip on a click, then ignores clicks until next, counted down in Update, falls back to
 * zero two seconds later.
 */
using UnityEngine;

public class OnClickSound : MonoBehaviour {
	public AudioClip clip;

	private float next;

	void Start () {
	
	}

	void Update(){
		next -= Time.deltaTime;
	}
	
	void OnMouseUpAsButton(){
		OnClick();
	}

	void OnClick () {
		if(next > 0)
		{return;}

		AudioSource.PlayClipAtPoint(clip,Vector3.zero);
		next = 2f;
	}
}
