/*
 * Scales the screen to a fixed height of 768 units for NGUI layout.
 */
using UnityEngine;

public class ScreenManager {
	
	public float screenWidth = 1024f;
	public float screenHeight = 768f;
	public float screenWidthDiff, screenHeightDiff;
	public float nguiCoeff=1f;
	public float nguiScreenRight = 1024f;
	
	public ScreenManager() {
		InitializeScreen();
	}
	
	public void InitializeScreen() {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// With 1920x1080, screenWidthDiff is 682.67 and nguiCoeff is 0.711, so nguiScreenRight is
		// also 682.67, half the scaled width.
		screenWidthDiff = screenWidth*768/screenHeight/2;
		screenHeightDiff = 384;
		nguiCoeff = 768/screenHeight;
		nguiScreenRight = nguiCoeff*screenWidth-screenWidthDiff;
	}
}
