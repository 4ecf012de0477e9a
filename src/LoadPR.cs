/*
 * Awake starts two coroutines, one downloading a keyed text table and one downloading an image.
 * Each coroutine calls OpenLink when it finishes, and OpenLink acts only once both flags are set,
 * so either finishing order works. The table entry keyed by the current platform name becomes the
 * link URL. If that entry is missing or empty, DataLoaded stays false and neither texture is ever
 * enabled.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class LoadPR : MonoBehaviour {
	public GUITexture target;
	public GUITexture blackback;
	public string DataURL;
	public string ImageURL;

	string dist;
	Texture2D tex;

	bool DataLoaded;
	bool ImageLoaded;

	void Awake () {
		StartCoroutine(LoadData());
		StartCoroutine(LoadImage());
	}

	IEnumerator LoadData () {
		WWW w = new WWW(DataURL);
		yield return w;
		System.Collections.Hashtable LoadedData = HashtableHelper.ParseStrToTable(w.text,'}','{');

		dist = (LoadedData.Contains(Application.platform.ToString())) ? (string)LoadedData[Application.platform.ToString()] : string.Empty;
		if(dist != string.Empty) DataLoaded = true;

		OpenLink();
	}

	IEnumerator LoadImage () {
		WWW w = new WWW(ImageURL);
		yield return w;

		tex = w.texture;
		ImageLoaded = true;

		OpenLink();
	}

	void OpenLink () {
		if(DataLoaded && ImageLoaded){
			PRTexture prtex = target.GetComponent<PRTexture>();
			prtex.SetTexture(tex);
			prtex.SetURL(dist);

			target.enabled = blackback.enabled = true;
		}
	}

	void Start () {
	}
	
	void Update () {
	
	}
}
