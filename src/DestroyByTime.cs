/*
 * Destroys its own GameObject once time seconds have passed after Start.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {
	public float time;
	void Start() {
		Destroy(gameObject,time);
	}
}
