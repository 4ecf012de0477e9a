/*
 * Registers and starts the Android full-screen ad spot in Awake. A click sets val for two seconds,
 * and during that time Update requests the ad on every frame. Clicks that arrive while val is set
 * are ignored, so only one WaitForEnd coroutine runs at a time.
 */
using UnityEngine;
using System.Collections;

public class IMobileOnClick : MonoBehaviour {

	private const string PUBLISHER = "YOUR_PUBLISHER_ID";
	private const string MEDIA_A = "YOUR_MEDIA_ID_ANDROID";
	private const string MEDIA_I = "YOUR_MEDIA_ID_IOS";
	private const string SPOT_A =  "YOUR_SPOT_ID_ANDROID";
	private const string SPOT_I =  "YOUR_SPOT_ID_IOS";
	private bool val;
	// Use this for initialization
	void Awake () {
		IMobileSdkAdsUnityPlugin.registerFullScreen(PUBLISHER, MEDIA_A, SPOT_A);
		IMobileSdkAdsUnityPlugin.start(SPOT_A);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(val){
			IMobileSdkAdsUnityPlugin.show(SPOT_A);
		}
	}
	
	
	private void OnClick(){
		if(val){
			return;
		}
		val = true;
		StartCoroutine(WaitForEnd());
	}
	
	IEnumerator WaitForEnd(){
		yield return new WaitForSeconds(2);
		val = false;
	}
}
