/*
 * Every frame, resizes and anchors a GUITexture through pixelInset. One dimension spans the
 * fraction size of the matching screen dimension, and the other keeps the texture's aspect ratio.
 */
using UnityEngine;

public class guiTextureSizeFixer : MonoBehaviour {

	public enum ANCHOR_X {
		LEFT,
		CENTER,
		RIGHT
	}

	public enum ANCHOR_Y {
		TOP,
		CENTER,
		BOTTOM
	}

	public enum SIZEFIX {
		HEIGHT,
		WIDTH
	}

	public ANCHOR_X anchorX;
	public ANCHOR_Y anchorY;
	public SIZEFIX fixTo;
	public float size;

	void Start () {
		Resize();
	}

	void Update () {
		Resize();
	}

	void Resize () {
		if(guiTexture == null){
			Debug.LogError("guiTextureSizeFixer Error : No guiTexture exists.");
		}

		float PosX = 0;
		float PosY = 0;
		float ScreenSize;
		float TextureSize;
		float Size;
		float Scale;
		float SizeX;
		float SizeY;

		
		ScreenSize = fixTo == SIZEFIX.HEIGHT ? Screen.height : Screen.width;
		TextureSize = fixTo == SIZEFIX.HEIGHT ? guiTexture.texture.height : guiTexture.texture.width;
		
		Size = ScreenSize * size;
		
		// Scale is the scale factor; for example, a screen 1000 px high, size 0.2 and a 100 px
		// texture give Size 200 and Scale 2, so a 50 px width becomes 100.
		Scale = Size / TextureSize;
		
		SizeY = fixTo == SIZEFIX.HEIGHT ? Size : 0;
		// With WIDTH, an 800 px wide screen, size 0.5 and a 200x100 texture give Size 400, Scale
		// 2, SizeX 400 and SizeY 200.
		SizeX = fixTo == SIZEFIX.HEIGHT ? guiTexture.texture.width * Scale : Size;
		SizeY = fixTo == SIZEFIX.HEIGHT ? SizeY : guiTexture.texture.height * Scale;

		// PosX shifts the inset left by none, half or all of its width, so the transform's screen
		// position marks the left edge, centre or right edge.
		switch(anchorX){
		case ANCHOR_X.LEFT :
			PosX = 0;
			break;
		case ANCHOR_X.CENTER :
			PosX = -SizeX / 2f;
			break;
		case ANCHOR_X.RIGHT :
			PosX = -SizeX;
			break;
		}
		
		// PosY works the same way vertically: TOP subtracts the full height so the position marks
		// the top edge, and BOTTOM leaves it at the bottom edge.
		switch(anchorY){
		case ANCHOR_Y.TOP :
			PosY = -SizeY;
			break;
		case ANCHOR_Y.CENTER :
			PosY = -SizeY / 2f;
			break;
		case ANCHOR_Y.BOTTOM :
			PosY = 0f;
			break;
		}

		guiTexture.pixelInset = new Rect(PosX,PosY,SizeX,SizeY);
	}
}
