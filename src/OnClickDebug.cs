/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class OnClickDebug : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
