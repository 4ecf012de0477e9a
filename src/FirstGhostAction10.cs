/*
 * Cutscene that flickers FirstGhostLight, plays a bell and two more sounds, and turns movieCamera
 * to -90 on y. It then restores the light and hands the view back: the player is placed at the
 * camera's pose, the cameras and UI hidden in Start are reactivated, Main.roomActionFlg is set and
 * the object removes itself. Start needs Player, Main Camera, UI Root and ItemCamera to exist,
 * because it finds them by name.
 */
using UnityEngine;
using System.Collections;

public class FirstGhostAction10 : MonoBehaviour
{
	public GameObject movieCamera;
	public GameObject Ghost10;

	public GameObject SeShock;
	public GameObject SeHaigo;
	public GameObject SeSakura;
	public GameObject SeBell;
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
		if (UserData.instance.data.VIBEOn) {
			Handheld.Vibrate ();
		}
		// Same flicker pattern as LightEffect.powerDown, but the final dark stretch lasts 1.5
		// seconds. The steps add up to 2.8 seconds.
		Light Light = GameObject.Find ("FirstGhostLight").light;
		Light.intensity = 0.0f;
		yield return new WaitForSeconds(0.2f);
		Light.intensity = 2.04f;
		yield return new WaitForSeconds(0.4f);
		Light.intensity = 0.0f;
		yield return new WaitForSeconds(0.2f);
		Light.intensity = 2.04f;
		yield return new WaitForSeconds(0.1f);
		Light.intensity = 0.0f;
		yield return new WaitForSeconds(0.2f);
		Light.intensity = 1.04f;
		yield return new WaitForSeconds(0.2f);
		Light.intensity = 0.0f;
		yield return new WaitForSeconds(1.5f);

		if (UserData.instance.data.SEOn) {
			SeBell.audio.Play ();
		}
		yield return new WaitForSeconds(2.0f);
		if (UserData.instance.data.SEOn) {
			SeHaigo.audio.Play ();
		}
		yield return new WaitForSeconds(1.0f);
		if (UserData.instance.data.SEOn) {
			SeSakura.audio.Play ();
		}
		yield return new WaitForSeconds(2.0f);

		//画面回転
		iTween.RotateTo (movieCamera, iTween.Hash ("y", -90, "time", 6f));
		// powerOn fires 2.2 seconds into the 6-second turn, while the camera is still rotating.
		yield return new WaitForSeconds(2.2f);
		Light.GetComponent<LightEffect>().powerOn();
		if (UserData.instance.data.SEOn) {
			SeShock.audio.Play ();
		}
		yield return new WaitForSeconds(3.0f);

		// This copy happens 5.2 seconds into the 6-second turn, so the player takes whatever
		// rotation the camera has reached at that moment.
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
