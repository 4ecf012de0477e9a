/*
 * Enables the Skybox on this object once the level has run longer than time seconds, then removes
 * this component.
 */
using UnityEngine;

public class SkyboxOnTimer : MonoBehaviour {
	public float time;
	void Start () {
	
	}
	
	void Update () {
		if(Time.timeSinceLevelLoad > time){
			GetComponent<Skybox>().enabled = true;
			Destroy(this);
		}
	}
}
