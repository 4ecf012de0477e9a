/*
 * Cutscene that turns movieCamera to -90 on y and slides it along x while a sound plays. It shows
 * Ghost13 for 2.8 seconds with a scream, pans back, and drops Ghost13_2 into view with a shock
 * sound. Afterwards the player takes the camera's pose, the cameras and UI switched off in Start
 * come back, Main.roomActionFlg is set and the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class FirstGhostAction13 : MonoBehaviour
{
	public GameObject movieCamera;
	public GameObject Ghost13;
	public GameObject Ghost13_2;
	
	public GameObject SeKimoi;
	public GameObject SeHimei;
	public GameObject SeShock;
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
		// Ghost13 starts hidden and is shown only during the flash below.
		Ghost13.SetActive (false);
		
		if(UserData.instance.data.SEOn)
		{
			SeKimoi.audio.Play();
		}
		yield return new WaitForSeconds(1.0f);

		//画面回転
		iTween.RotateTo (movieCamera, iTween.Hash ("y", -90, "time", 1f));

		// The 3-second wait lets the 1-second turn finish before the slide starts.
		yield return new WaitForSeconds(3.0f);

		iTween.MoveTo(movieCamera.gameObject, iTween.Hash("x", 3.2f, "time", 5.0f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(5.0f);
		
		SeKimoi.audio.Stop();
		if(UserData.instance.data.SEOn)
		{
			SeHimei.audio.Play();
		}
		Ghost13.SetActive (true);

		yield return new WaitForSeconds(0.8f);
		if(UserData.instance.data.SEOn)
		{
			SeSakura.audio.Play();
		}

		
		yield return new WaitForSeconds(2.0f);
		// Ghost13 stays visible for 0.8 + 2.0 seconds in all.
		Ghost13.SetActive (false);
		

		iTween.MoveTo(movieCamera.gameObject, iTween.Hash("x", -1.67f,"time", 2.0f, "easetype", iTween.EaseType.linear));
		// Four seconds for a 2-second move leaves the camera still for 2 seconds.
		yield return new WaitForSeconds(4.0f);
		iTween.MoveTo(movieCamera.gameObject, iTween.Hash("x", -4.6f,"time", 3.0f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(3.0f);
		Ghost13_2.SetActive (true);
		// A 0.3-second drop makes the ghost seem to fall in suddenly.
		iTween.MoveTo(Ghost13_2, iTween.Hash("y", -3.7f, "time", 0.3f, "easetype", iTween.EaseType.linear));

		if(UserData.instance.data.SEOn)
		{
			SeShock.audio.Play();
		}
		yield return new WaitForSeconds(3.0f);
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
