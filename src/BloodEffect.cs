/*
 * Fades out every blood-tagged object seven seconds after start, then destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class BloodEffect : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine (FadeOut ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private IEnumerator FadeOut() {
		yield return new WaitForSeconds (7);
		GameObject[] blood = GameObject.FindGameObjectsWithTag ("blood");
		// 149 passes of 0.01 remove 1.49 alpha, more than a fully opaque 1.
		for (int i=1; i<150; i++) {
			yield return new WaitForSeconds (0.01f);
			foreach(GameObject bloodObj in blood) {
				bloodObj.renderer.material.color-=new Color(0,0,0,0.01f);
			}
		}
		Destroy (this.gameObject);
	}
}
