/*
 * When clicked, plays a sound if sound effects are on, then deletes any earlier screenshot file
 * and hides the UI panel and banner. It captures the screen, shows the panel again, and waits up
 * to about two seconds for the file to appear before creating the ScreenCap window. The Capturing
 * flag blocks repeat captures until that wait ends.
 */
using UnityEngine;
using System.Collections;

public class Screenshot : MonoBehaviour {
	public GameObject BunnerObj;
	public IMobileBunner Bunner;

	/// <summary>
	/// Set in OnClick and cleared in StartSSView after the file wait, so clicks in between return
	/// early, though the sound still plays.
	/// </summary>
	private bool Capturing;

	// Use this for initialization
	void Start () {
		BunnerObj = GameObject.Find ("IMobileController");
		Bunner = BunnerObj.GetComponent<IMobileBunner>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
        Debug.Log("SSSSSSSSSSSSSSSSSSSSSSSSSSSSSSS");
        if (UserData.instance.data.SEOn) {
            GameObject.Find("SeScreenShot").audio.Play();
        }
        if (Capturing) {
			return;
		}
		Capturing = true;

		// Removing the old file lets StartSSView's existence check detect the new capture rather
		// than the previous one.
		if(System.IO.File.Exists(Application.persistentDataPath + "/screenshot.png")){
			System.IO.File.Delete(Application.persistentDataPath + "/screenshot.png");
		}

        StartCoroutine(WaitForHide());
	}

    private IEnumerator WaitForHide() {
        UIPanel panel = GameObject.Find("UI Root").GetComponent<UIPanel>();
        panel.alpha = 0f;
        Bunner.bunnerHide();

        // Lets frames render without the UI before the capture is taken.
        yield return new WaitForSeconds(0.3f);

        Application.CaptureScreenshot("screenshot.png");

        yield return new WaitForSeconds(0.1f);
        panel.alpha = 1f;

        yield return new WaitForSeconds(0.1f);
        StartCoroutine(StartSSView());
    }

	private IEnumerator StartSSView(){
		yield return 0;

		float wait = 2.0f;
		yield return new WaitForSeconds(0.1f);
		// Polls every 0.1 s from a 2.0 s budget, so at most about 20 checks; the window opens even
		// if the file never appears.
		while(!System.IO.File.Exists(Application.persistentDataPath + "/screenshot.png") && wait > 0f){
			wait -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}			

		Capturing = false;
        
		GameObject scrCapPrefab = (GameObject)Resources.Load ("Window/ScreenCap");
		GameObject.Instantiate (scrCapPrefab);
	}
}
