/*
 * Registers a full-screen ad spot and a banner spot with the ad plugin in Start. startBunner shows
 * the banner at the bottom centre and stores its id in a static field. bunnerShow and bunnerHide
 * use that id, so startBunner has to run first. OnClick sets val for two seconds, and while it is
 * set Update asks for the full-screen ad on every frame. Update does this only when
 * Main.AppInfo.dispad is 1 and UserData.purchaseHistory is false.
 */
using UnityEngine;
using System.Collections;

public class IMobileBunner : MonoBehaviour {

	public bool bunnerOn;
	public bool interOn;
	private const string PUBLISHER = "YOUR_PUBLISHER_ID";
	private const string MEDIA_A = "YOUR_MEDIA_ID_ANDROID";
	private const string MEDIA_I = "YOUR_MEDIA_ID_IOS";
	private const string SPOT_A =  "YOUR_SPOT_ID_ANDROID";
	private const string SPOT_I =  "YOUR_SPOT_ID_IOS";
	private const string MEDIA_A_BUNNER = "YOUR_BANNER_MEDIA_ID_ANDROID";
	private const string MEDIA_I_BUNNER = "YOUR_BANNER_MEDIA_ID_IOS";
	private const string SPOT_A_BUNNER =  "YOUR_BANNER_SPOT_ID_ANDROID";
	private const string SPOT_I_BUNNER =  "YOUR_BANNER_SPOT_ID_IOS";
	
	/// <summary>
	/// Static, so every instance shares the banner id returned by the last startBunner call; it
	/// stays 0 until then.
	/// </summary>
	public static int  iMobileBunnerID = 0;

	private bool val;
	private bool bunnerVal;
	
	private UserData userData;

	void Awake () {

	}

	void Start () {
		userData = UserData.instance;
		IMobileSdkAdsUnityPlugin.registerFullScreen(PUBLISHER, MEDIA_A, SPOT_A);
		IMobileSdkAdsUnityPlugin.start(SPOT_A);
		
		IMobileSdkAdsUnityPlugin.registerInline(PUBLISHER, MEDIA_A_BUNNER, SPOT_A_BUNNER);
		IMobileSdkAdsUnityPlugin.start(SPOT_A_BUNNER);
	
	}

	public void startBunner(){
		if(UserData.purchaseHistory()){
			return;
		}
		iMobileBunnerID = IMobileSdkAdsUnityPlugin.show(SPOT_A_BUNNER,
		                                                IMobileSdkAdsUnityPlugin.AdType.AdType_Bottom,
		                                                IMobileSdkAdsUnityPlugin.AdAlignPosition.AdAlignPosition_Center,
		                                                IMobileSdkAdsUnityPlugin.AdValignPosition.AdValignPosition_Bottom);
	
	}
		
	
	// Update is called once per frame
	void Update () {
		if(val){
			if(Main.AppInfo.dispad != 1){
				return;
			}
			if(UserData.purchaseHistory()){
				return;
			}
			IMobileSdkAdsUnityPlugin.show(SPOT_A);
			
		}
	}
	
	public void bunnerShow(){
		if(UserData.purchaseHistory()){
			return;
		}
		IMobileSdkAdsUnityPlugin.setVisibility(iMobileBunnerID,true);
	}
	
	public void bunnerHide(){
		IMobileSdkAdsUnityPlugin.setVisibility(iMobileBunnerID,false);
			}
	
	
	public void OnClick(){
		UserData userData = UserData.instance;
		// Every click moves nextGhostCommingTime ten units earlier and clears Main.AdsFlg, even
		// when the click is then ignored because val is still set.
		userData.data.nextGhostCommingTime -= 10;
		Main.AdsFlg=false;
		Debug.Log("onClick val="+val);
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
