/*
 * Cutscene that swings movieCamera left, right and left again on y, drops Ghost11, and sends it
 * off along x with a vibration. It then gives control back: the player is put at the camera's
 * position and rotation, the cameras and UI hidden in Start are reactivated, Main.roomActionFlg is
 * set and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class FirstGhostAction11 : MonoBehaviour
{
	public GameObject movieCamera;
	public GameObject Ghost11;

	public GameObject SeHuyu;
	public GameObject SeSakura;
	private CharacterController con;
	private GameObject characterObj;
	private GameObject mainCamera;
	private GameObject uiRoot;
	private GameObject itemCamera;

	// Use this for initialization
	void Start ()
	{
		characterObj = GameObject.Find ("Player");
		con = characterObj.GetComponent<CharacterController> ();

		mainCamera = GameObject.Find ("Main Camera");
		uiRoot = GameObject.Find ("UI Root");
		itemCamera = GameObject.Find ("ItemCamera");

		mainCamera.SetActive (false);
		uiRoot.SetActive (false);
		itemCamera.SetActive (false);

		StartCoroutine (movieMain ());
	}

	IEnumerator movieMain ()
	{
		yield return new WaitForSeconds(1.0f);

		if (UserData.instance.data.SEOn) {
			SeHuyu.audio.Play ();
		}
		yield return new WaitForSeconds(0.5f);
		if (UserData.instance.data.SEOn) {
			SeSakura.audio.Play ();
		}
		yield return new WaitForSeconds(1.0f);
		//画面回転
		iTween.RotateTo (movieCamera, iTween.Hash ("y", -90, "time", 1f));
		// Each wait matches its tween time, so one turn ends before the next begins. The sequence
		// runs -90, 0, 90, 0, then -90.
		yield return new WaitForSeconds(1.0f);
		iTween.RotateTo (movieCamera, iTween.Hash ("y", 0, "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		iTween.RotateTo (movieCamera, iTween.Hash ("y", 90, "time", 1f));
		yield return new WaitForSeconds(1.0f);
		iTween.RotateTo (movieCamera, iTween.Hash ("y", 0, "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		iTween.RotateTo (movieCamera, iTween.Hash ("y", -90, "time", 1f));

		// Three seconds let the last 1-second turn finish and hold.
		yield return new WaitForSeconds(3.0f);

		// Only y is given, so the ghost sinks to -2.4 over 3 seconds while its x and z stay put.
		iTween.MoveTo (Ghost11.gameObject, iTween.Hash ("y", -2.4f, "time", 3f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(3.0f);
		// Sends the ghost sideways in 1.5 seconds. Vibration depends on VIBEOn in UserData.
		iTween.MoveTo (Ghost11.gameObject, iTween.Hash ("x", 5.0f, "time", 1.5f, "easetype", iTween.EaseType.linear));
		if (UserData.instance.data.VIBEOn) {
			Handheld.Vibrate ();
		}
		yield return new WaitForSeconds(1.5f);



		con.transform.position = movieCamera.transform.position;
		con.transform.rotation = movieCamera.transform.rotation;

		mainCamera.SetActive (true);
		uiRoot.SetActive (true);
		itemCamera.SetActive (true);
		
		Main.roomActionFlg = true;
		Destroy (this.gameObject);
		yield return null;
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
