/*
 * Replays the attached audio from the start after each random wait drawn between Span.x and Span.y
 * seconds.
 */
using UnityEngine;

public class SoundRandomLoop : MonoBehaviour {
	public Vector2 Span;
	float wait;
	void Start() {
		SetWait();
	}

	void Update () {
		wait -= Time.deltaTime;
		if(wait <= 0){
			audio.Stop();
			audio.Play();
			SetWait();
		}
	}

	void SetWait () {
		wait = Random.Range(Span.x,Span.y);
	}
}
