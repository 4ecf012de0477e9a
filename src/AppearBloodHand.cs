/*
 * Shows six wall hand objects one after another with a sound for each, then fades every object
 * tagged "blood" and removes this object. Calling startHand runs the whole sequence once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppearBloodHand : MonoBehaviour {


	public int handcount;
	public GameObject Wall_Hand01;
	public GameObject Wall_Hand02;
	public GameObject Wall_Hand03;
	public GameObject Wall_Hand04;
	public GameObject Wall_Hand05;
	public GameObject Wall_Hand06;
	
	/// <summary>
	/// Each call starts a separate run of the sequence.
	/// </summary>
	public void startHand() {
		StartCoroutine(HandViewTime());
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The gaps between hands shrink from 1 s down to 0.15 s, so the hands appear faster and
	/// faster. The sound plays only while the SE setting is on.
	/// </summary>
	IEnumerator HandViewTime() {
		Wall_Hand01.SetActive (true);
		
		if(UserData.instance.data.SEOn) {
			GameObject.Find("SeBloodHand").audio.Play ();
		}
		yield return new WaitForSeconds(1f);
		Wall_Hand02.SetActive(true);
		if(UserData.instance.data.SEOn) {
			GameObject.Find("SeBloodHand").audio.Play ();
		}
		yield return new WaitForSeconds(0.3f);
		Wall_Hand03.SetActive(true);
		if(UserData.instance.data.SEOn) {
			GameObject.Find("SeBloodHand").audio.Play ();
		}
		yield return new WaitForSeconds(0.2f);
		Wall_Hand04.SetActive(true);
		if(UserData.instance.data.SEOn) {
			GameObject.Find("SeBloodHand").audio.Play ();
		}
		yield return new WaitForSeconds(0.18f);
		Wall_Hand05.SetActive(true);
		if(UserData.instance.data.SEOn) {
			GameObject.Find("SeBloodHand").audio.Play ();
		}
		yield return new WaitForSeconds(0.15f);
		Wall_Hand06.SetActive(true);
		if(UserData.instance.data.SEOn) {
			GameObject.Find("SeBloodHand").audio.Play ();
		}
		yield return new WaitForSeconds(7f);
		
		// Objects tagged "blood" are gathered once, after the 7 s pause.
		GameObject[] hands = GameObject.FindGameObjectsWithTag ("blood");
		// Alpha drops by 0.01 on each of 149 passes, 1.49 in total, so an opaque color reaches
		// zero after 100 passes.
		for(int i =1; i<150;i++){
			yield return new WaitForSeconds(0.01f);
			foreach (GameObject hand in hands) {
			
				hand.renderer.material.color = hand.renderer.material.color - new Color(0f,0f,0f,0.01f);
			}
		}
		// Destroying the host object also ends this coroutine.
		Destroy (this.gameObject);

	}
}
