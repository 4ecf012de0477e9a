/*
 * Shows the saved screenshot in a UITexture. Start hides the texture and starts a coroutine that
 * loads the file through WWW, scales it to 600 wide, then shows it. socialSend hands the same file
 * path to SocialSend. closeWindow shows the banner again, then frees the texture, the download and
 * the window. It needs www, which LoadingImage sets.
 */
using UnityEngine;
using System.Collections;

public class ScreenshotView : MonoBehaviour {
	const string ssFileName   = "screenshot.png";

	Texture2D tex;
	WWW www;

	public GameObject uiTexture;
	public GameObject BunnerObj;
	public IMobileBunner Bunner;

	void Start () {
		// Starts empty; LoadImageIntoTexture resizes it to the loaded image.
		tex = new Texture2D (0, 0);

		BunnerObj = GameObject.Find ("IMobileController");
		Bunner = BunnerObj.GetComponent<IMobileBunner>();

		// Hidden until loading finishes, so no empty texture is drawn.
		uiTexture.GetComponent<UITexture> ().enabled = false;
		uiTexture.GetComponent<UITexture> ().mainTexture = null;
		StartCoroutine (LoadingImage ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	private IEnumerator LoadingImage(){
		www = new WWW (string.Format("file://{0}/{1}", Application.persistentDataPath, ssFileName));

		yield return www;

		www.LoadImageIntoTexture (tex);

		UITexture uiTex = uiTexture.GetComponent<UITexture> ();
		uiTex.mainTexture = tex;

		Debug.Log ("UITex.width=" + uiTex.width);
		
		// Keeps the aspect ratio at a width of 600: a 1200×1920 image gives (600/1200)×1920 = 960.
		int height = (int)((600.0f / tex.width) * (float)tex.height);
		
		uiTex.width = 600;
		uiTex.height = height;
		uiTex.enabled = true;

		System.GC.Collect ();
	}

	public void socialSend(){
		SocialSend sendSocialObj = GameObject.Find ("SocialSend").GetComponent<SocialSend> ();
		sendSocialObj.SetText ();
		sendSocialObj.SetImage (string.Format("{0}/{1}", Application.persistentDataPath, ssFileName));

		sendSocialObj.StartSendIntent ();
	}

	public void closeWindow(){
		Bunner.bunnerShow ();
		// The preview's texture and download are released with the window.
		Destroy (tex);
		www.Dispose ();
		Destroy (gameObject);
	}
}
