/*
 * On each GUI pass, a slider along the bottom of the screen, from 1 to 10, sets both the game's
 * time scale and the attached audio's pitch.
 */
using UnityEngine;

public class EndingDebug : MonoBehaviour {
	float timescale = 1;
	void Start () {
	
	}
	
	void Update () {
	}

	void OnGUI() {
		GUILayout.BeginArea(new Rect(0,Screen.height * 0.9f,Screen.width,Screen.height * 0.1f));
		timescale = GUILayout.HorizontalSlider(timescale,1,10);
		GUILayout.EndArea();

		Time.timeScale = timescale;
		audio.pitch = timescale;
	}
}
