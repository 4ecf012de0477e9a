/*
 * Waits one second after Start, then loads the scene named splash.
 */
using UnityEngine;
using System.Collections;

public class InitGame : MonoBehaviour {
	

	void Start () {
		StartCoroutine(initGame());
	}
	
	IEnumerator initGame(){
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("splash");
		
	}
	
	void Update () {
	
	}
}
