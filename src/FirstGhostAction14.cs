/*
 * Cutscene that turns movieCamera to 90 on y and pushes it toward doorWing_1 while the door swings
 * open. It then steps through to face Ghost14 as it lunges in, and hands control back. Unlike the
 * other ghost cutscenes, the player keeps the camera's rotation but is moved to a fixed point, and
 * the door is snapped back to -90. Then the cameras and UI hidden in Start are reactivated,
 * Main.roomActionFlg is set and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class FirstGhostAction14 : MonoBehaviour
{
	public GameObject movieCamera;
	public GameObject Ghost14;

	public GameObject SeShock;
	public GameObject SeHeart;
	public GameObject SeSakura;
	public GameObject SeAkete;
	public GameObject SeDoorOpen;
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
		if(UserData.instance.data.SEOn)
		{
			SeAkete.audio.Play();
		}
		yield return new WaitForSeconds(0.5f);
		if(UserData.instance.data.SEOn)
		{
			SeSakura.audio.Play();
		}
		iTween.RotateTo (movieCamera, iTween.Hash ("y", 90f, "time", 1f));
		yield return new WaitForSeconds(3.0f);

		if(UserData.instance.data.SEOn)
		{
			SeHeart.audio.Play();
		}
		// easeInQuad starts slow and speeds up. The 5-second wait leaves 2 seconds of stillness
		// after the 3-second move.
		iTween.MoveTo(movieCamera.gameObject, iTween.Hash("x", 12.5f ,"time", 3.0f, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(5.0f);
		SeAkete.audio.Stop();
		
		if(UserData.instance.data.SEOn)
		{
			SeDoorOpen.audio.Play();
		}
		// The door is found by name, so the scene needs an object called doorWing_1. Door is used
		// again at the end.
		GameObject Door = GameObject.Find("doorWing_1");
		// The door turns over 10 seconds. Thirteen seconds pass before the snap back below, so
		// this turn has finished by then.
		iTween.RotateTo(Door, iTween.Hash("y", -115f, "time", 10f));
		yield return new WaitForSeconds(2.0f);
		iTween.MoveTo(movieCamera.gameObject, iTween.Hash("x", 13.2f, "z", 6.12f,"time", 2.0f, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(2.0f);
		iTween.RotateTo(movieCamera, iTween.Hash("y", 100f, "time", 2f));
		yield return new WaitForSeconds(1.0f);
		iTween.MoveTo(movieCamera.gameObject, iTween.Hash("x", 14.8f, "z", 5.22f,"time", 3.0f, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(5.0f);
		SeHeart.audio.Stop();
		if(UserData.instance.data.SEOn)
		{
			SeShock.audio.Play();
		}
		iTween.MoveTo(Ghost14, iTween.Hash("x", 15.39f,"y", -4.45f, "z", 5.09f, "time", 0.3f));
		yield return new WaitForSeconds(3.0f);


		con.transform.position = movieCamera.transform.position;
		con.transform.rotation = movieCamera.transform.rotation;
		// This overrides the position copied just above, so only the rotation copy still has any
		// effect.
		con.transform.position = new Vector3(11.0f,-1.78f,6.06f);
		iTween.RotateTo(Door, iTween.Hash("y", -90f, "time", 0.1f)); 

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
