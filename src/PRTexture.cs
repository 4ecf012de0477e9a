/*
 * Shows a texture and opens its stored URL when the mouse is released over it, unless the URL is
 * empty. SetTexture scales y by screen width over texture width; for example, 1080 over 540 gives
 * a y scale of 2.
 */
using UnityEngine;

public class PRTexture : MonoBehaviour {
	private string TargetURL;
	void Start () {
	}

	void Update () {
	
	}

	public void SetTexture (Texture2D tex) {
		guiTexture.texture = tex;

		float stretch = (float)Screen.width / (float)tex.width;
		transform.localScale = new Vector3(1,stretch,1);
	}

	public void SetURL (string url) {
		TargetURL = url;
}

	void OnMouseUpAsButton () {
		if(TargetURL == string.Empty) return;

		Application.OpenURL(TargetURL);
	}
}
