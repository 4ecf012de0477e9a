/*
 * Cutscene in which movieCamera glides across the room to a sound loop and turns to 90 on y.
 * Ghost12 is then swapped for Ghost12_2 with a shock sound. It ends like the other ghost
 * cutscenes: the player takes the camera's pose, the cameras and UI hidden in Start return,
 * Main.roomActionFlg is set and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class FirstGhostAction12 : MonoBehaviour
{
	public GameObject movieCamera;
	public GameObject Ghost12;
	public GameObject Ghost12_2;

	public GameObject SeZashiki;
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
		// The second ghost is hidden up front so that only the swap below reveals it.
		Ghost12_2.SetActive (false);
		if(UserData.instance.data.SEOn)
		{
			SeZashiki.audio.Play();
		}
		yield return new WaitForSeconds(3.0f);
		//座敷わらしは去るかもな演出
		iTween.MoveTo(movieCamera.gameObject, iTween.Hash("x", 10.9f,"y", -3.23f, "z", 15.4f, "time", 7.0f, "easetype", iTween.EaseType.linear));
		// This wait is half a second longer than the 7-second move, so the glide ends before the
		// turn starts.
		yield return new WaitForSeconds(7.5f);
		//画面回転
		iTween.RotateTo (movieCamera, iTween.Hash ("y", 90, "time", 1f));
		yield return new WaitForSeconds(1.0f);
		if(UserData.instance.data.SEOn)
		{
			SeSakura.audio.Play();
		}
		// Stopped whether or not sound effects are on.
		SeZashiki.audio.Stop();
		yield return new WaitForSeconds(3.0f);
		Ghost12.SetActive (false);
		Ghost12_2.SetActive (true);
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
