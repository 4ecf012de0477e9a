/*
 * Every frame, sets the GUIText font size to the fraction size of the screen height or width,
 * rounded down; for example, a height of 720 and a size of 0.05 give 36.
 */
using UnityEngine;

public class guiTextSizeFixer : MonoBehaviour {
	public enum SIZEFIX {
		HEIGHT,
		WIDTH
	}
	
	public SIZEFIX fixTo;
	public float size;

	void Start () {
		Resize();
	}
	
	void Update () {
		Resize();
	}
	
	void Resize () {
		if(guiText == null){
			Debug.LogError("guiTextSizeFixer Error : No guiText exists.");
		}
		
		float SIZE = fixTo == SIZEFIX.HEIGHT ? Screen.height : Screen.width;
		
		SIZE *= size;

		guiText.fontSize = Mathf.FloorToInt(SIZE);
	}
}
