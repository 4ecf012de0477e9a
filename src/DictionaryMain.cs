using UnityEngine;

public class DictionaryMain : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Any left click or single tap anywhere leaves this screen and loads the "Main" scene.
		if (Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("Main");
		}
	}
}
