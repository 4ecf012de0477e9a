/*
 * Counts frames over each second of game time in Update and, in OnGUI, writes a status line along
 * the bottom edge of the screen. The line holds the last second's count, an average, the highest
 * and lowest counts, heap use against system memory, and whole seconds since the level loaded. The
 * first completed second only seeds the average, max and min.
 */
using UnityEngine;

public class DebugWindow : MonoBehaviour {
	private int fps;
	private int lastFps;
	private int checksec;
	private int avg;
	private int sum;
	private int max;
	private int min;
	private int score;

	private float lastCheck;

	void Start() {
		lastCheck = 0;
	}
	
	void Update() {
		fps++;
		lastCheck += Time.deltaTime;
		if(lastCheck>=1.0f) {
			// Subtracting one second instead of zeroing keeps the overshoot, so a check at 1.02 s
			// starts the next window at 0.02 s.
			lastCheck--;
			lastFps = fps;
			fps = 0;

			if(checksec>0) {
				sum += lastFps;
				checksec++;
				avg = Mathf.RoundToInt((float)sum/(float)checksec);
				max = Mathf.Max(lastFps,max);
				min = Mathf.Min(lastFps,min);

				// score captures sum once, after the 61st counted second; OnGUI never shows it.
				if(checksec>60 && score==0) {
					score = sum;
				}
			} else {
				checksec++;
				avg = lastFps;
				max = lastFps;
				min = lastFps;
			}
		}
	}

	void OnGUI() {
		GUI.Box(new Rect(0,Screen.height,Screen.width,Screen.height * 0.97f),string.Empty);
		
		GUI.skin.label.fontSize = Mathf.CeilToInt(Screen.height * 0.02f);
		GUI.skin.button.fontSize = Mathf.CeilToInt(Screen.height * 0.02f);
		
		GUILayout.BeginArea(new Rect(0,Screen.height * 0.97f,Screen.width,Screen.height * 0.97f));
		GUILayout.Label(
			"FPS: "
			+lastFps
			+", Avg: "+avg
			+", Max: "+max
			+", Min: "+min
			+", Memory : "+UnityEngine.Profiler.usedHeapSize/1024/1024+ " / "+SystemInfo.systemMemorySize+" MB"
			+", Time: "+Mathf.RoundToInt(Time.timeSinceLevelLoad));
		GUILayout.EndArea();
	}
}
