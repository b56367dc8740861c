/*
 * Checks the screen orientation every fixed step and reacts only when it changes. For the four
 * main orientations it stores "Vert" (0 for landscape, 1 for portrait) and an "Orientation" code
 * from 0 to 3, then calls setMenu. setMenu updates guiMenu's landscape flag and rescales the
 * inspection camera's distance only when the change crosses between landscape and portrait.
 */
using UnityEngine;


public class orientationFunctions : MonoBehaviour {
	
	GameObject debugText;

	MovieImageAssetFunctions movieImageAssetFunctionsReference;
	
	ObjectInspectionCamera objectInspectionScript;
	CameraFunctions cameraFunctionsReference;
	
	ReferenceManager refMan;
	
	ScreenOrientation lastOrientation;
	
	public void Awake () {
		
		refMan = (ReferenceManager) GameObject.Find("RefMan").GetComponent("ReferenceManager");
		
		debugText = GameObject.Find("debugText");
		
		movieImageAssetFunctionsReference = (MovieImageAssetFunctions) GetComponent("MovieImageAssetFunctions");
		cameraFunctionsReference = (CameraFunctions) GetComponent("CameraFunctions");
		
		GameObject go = null;
		
		go = GameObject.Find("Main Camera");
		objectInspectionScript = (ObjectInspectionCamera) go.GetComponent("ObjectInspectionCamera");
	
	}
	
	public void setMenu(string orientation) {
		
		// the distance is rescaled only when the screen turns between landscape and portrait
		bool turned = refMan.guiMenu().getLandscapeFlag() != (orientation=="landscape");
		if(orientation=="landscape") refMan.guiMenu().setLandscapeFlag(true); else refMan.guiMenu().setLandscapeFlag(false);
		
		float ratio;
		
		// The test uses the screen's actual dimensions. The portrait ratio is the reciprocal of
		// the landscape one, so turning to landscape and back returns the distance to its starting
		// value, apart from rounding.
		if(Screen.height>Screen.width) ratio = 924/refMan.quickviewLoader().quickviewsScale/((768/refMan.quickviewLoader().quickviewsScale)/(1024/refMan.quickviewLoader().quickviewsScale)); else ratio = ((768/refMan.quickviewLoader().quickviewsScale)/(1024/refMan.quickviewLoader().quickviewsScale))/(924/refMan.quickviewLoader().quickviewsScale);
		
		if(turned) objectInspectionScript.distance = objectInspectionScript.distance*ratio;
	
	}
	
	public void FixedUpdate () {
	
		// The field starts as ScreenOrientation.Unknown, so the first pass always counts as a
		// change.
		if(Screen.orientation!=lastOrientation) {

			// the first orientation is where the screen starts, not a turn
			if(lastOrientation==ScreenOrientation.Unknown) refMan.guiMenu().setLandscapeFlag(Screen.width > Screen.height);
			lastOrientation = Screen.orientation;
			
			// Other orientations, such as face up, update lastOrientation but store no prefs and
			// do not call setMenu.
			if(Screen.orientation==ScreenOrientation.LandscapeLeft) {
				
                PlayerPrefs.SetInt("Vert", 0);
				PlayerPrefs.SetInt("Orientation", 2);
				
				setMenu("landscape");
			} else if(Screen.orientation==ScreenOrientation.LandscapeRight) {
				
                PlayerPrefs.SetInt("Vert", 0);
				PlayerPrefs.SetInt("Orientation", 3);
				
				setMenu("landscape");
			} else if(Screen.orientation==ScreenOrientation.Portrait) {
				
                PlayerPrefs.SetInt("Vert", 1);
				PlayerPrefs.SetInt("Orientation", 0);
				
				setMenu("portrait");
			} else if(Screen.orientation==ScreenOrientation.PortraitUpsideDown) {
				
                PlayerPrefs.SetInt("Vert", 1);
				PlayerPrefs.SetInt("Orientation", 1);
				
				setMenu("portrait");
			}

			
		}
		
	}
	
	
}
