/*
 * On a click, hides dialogWindow and opens a URL chosen by platform. The URL is the entry in url
 * at the index of the first platform entry that equals the running platform, or urlOther if none
 * match. When dispad is 1, it first marks appReview in the user data and saves.
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour {
	public RuntimePlatform[] platform;
	public string[] url;
	public string urlOther;
	public string Kindle;
	public GameObject dialogWindow;

	void Start () {
	
	}

	void Update () {
	
	}

	void OpenURL (string url) {
		Application.OpenURL(url);
	}

	void OnClick () {
		Debug.Log("************** OpenURL");
		if(Main.AppInfo.dispad == 1){
			UserData userData = UserData.instance;
			userData.data.appReview = true;
			UserData.Save();
		}
		dialogWindow.SetActive(false);
		OpenURL(GetURL());
	}

	string GetURL () {
		for(int i = 0; i < platform.Length; i++)
		{
			RuntimePlatform p = platform[i];

			if(Application.platform == p)
			{
				// On Android, ReleaseController.Kindle replaces the matched per-platform URL with
				// Kindle.
				if((Application.platform == RuntimePlatform.Android) && ReleaseController.Kindle){
					return Kindle;
				}
				else{
					return url[i];
				}
			}
		}

		return urlOther;
	}
}
