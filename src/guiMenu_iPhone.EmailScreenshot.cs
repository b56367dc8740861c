/*
 * Captures the current frame as a screenshot and opens the Android email composer with the image
 * attached. When includeLink is true, the body gets an HTML link whose target joins the app
 * version, the encoded current scene, a gender letter and the encoded timeline. A PlayerPrefs flag
 * is set after the composer is opened.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;


public partial class guiMenu_iPhone : guiMenu
{
	IEnumerator emailScreenshot(bool includeLink)
	{
		tookScreenshot = true;
		// The coroutine resumes only after the frame has finished rendering, so the saved image
		// shows the whole frame.
		yield return new WaitForEndOfFrame();
		
		saveScreenshot();
		string newImageURL = lastScreenshotURL;
		Debug.Log("newImageURL: " + newImageURL);
		
		string messageBody = "";
		if(includeLink) {
			string timeline = null;
			string genderCode = null;
			timeline = refMan.quickviewSaver().generateTimeline();
			timeline = TimelineLinkFunctions.encode(timeline);
			// Any gender other than the exact text "male", null included, gives "X".
			if(refMan.genderManager().getGender() == "male") genderCode = "Y"; else genderCode = "X";
			messageBody = "Have Human Anatomy Atlas for Android?<br /><br /> Use the link below to view the attached screenshot in a 3D environment. Rotate the image. Zoom in. Dissect. Read definitions. Hear pronunciations.<br /><br / ><a href=\"http://apps.anatomyatlas.example/atlas_android/index.php?target="
				+ TimelineLinkFunctions.getCurrentVersion() + TimelineLinkFunctions.encodeCurrentScene(currExtraScene) + genderCode + timeline
				+ "\">http://apps.anatomyatlas.example/atlas_android/index.php?target="
				+ TimelineLinkFunctions.getCurrentVersion() + TimelineLinkFunctions.encodeCurrentScene(currExtraScene) + genderCode + timeline
				+ "</a>";
		}
		
		EtceteraAndroid.showEmailComposer("", "Example Studio Human Anatomy Atlas Screenshot", messageBody, true, newImageURL);
		PlayerPrefs.SetInt("_emailFinished", 1);
		yield return null;
	}
}
