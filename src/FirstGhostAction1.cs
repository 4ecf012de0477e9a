/*
 * Plays an opening cutscene on movieCamera. Start switches off the main camera, the UI and the
 * item camera. The camera creeps forward for 6.5 seconds under a heartbeat, then jumps with a
 * shock sound. After 5 more seconds the cameras and UI come back, Main.roomActionFlg is set and
 * the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class FirstGhostAction1 : MonoBehaviour
{
	public GameObject movieCamera;
	public GameObject Ghost1;

	public GameObject SeShock;
	public GameObject SeHeart;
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
		iTween.MoveTo (movieCamera.gameObject, iTween.Hash ("x", -0.06f, "y", -0.3f, "z", 12.8f, "time", 6.5f, "easetype", iTween.EaseType.linear));

		// Sounds play only when sound effects are on in UserData, but Stop runs either way.
		if (UserData.instance.data.SEOn) {
			SeHeart.audio.Play ();
		}
		yield return new WaitForSeconds (6.5f);
		SeHeart.audio.Stop ();

		if (UserData.instance.data.SEOn) {
			SeShock.audio.Play ();
		}


		// A 0.1-second move works as a sudden jump of the view.
		iTween.MoveTo (movieCamera.gameObject, iTween.Hash ("x", -0.247f, "y", -0.1913f, "z", 12.8f, "time", 0.1f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (5.0f);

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
