using UnityEngine;
using System.Collections;
using Boo.Lang;

public interface guiInterface
{
	void incrementScroll(float adjustment);
	bool touchingTableUI();
	GUISkin getSkin();
	bool isInScrollView();
	bool getRetinaDisplay();
	bool checkTouch(bool excludeNav);
	int getQuickviewsTabWidth();
	int getLandscapeOffset();
	bool getLandscapeFlag();
	void setLandscapeFlag(bool newValue);
	float getTopBarHeight();
	float getBottomBarHeight();
	bool DrawActive();
	bool getNeedScreenshot();
	bool getWaitScreenshot();
	bool getTestLandscape();
	int getRetinaFactor();
	bool getGenderChanged();
	int getLastCullingMask();
	bool getInTabSwitch();
	void setLastCullingMask(int newValue);
	void setInTabSwitch(bool newValue);
	
	void toggleControls(bool inValue);
	void toggleHeader(bool inValue);
	string getExtraScene();
	
	void destroySpinnerTextures();
	void leaveHomeScreen();
	void unloadSpinner();
    int getCurrentPurchaseScreen();
	
	void AlertButtonClicked(string val);
	
	// for telestrator in place of raycasts:
	bool isTextboxesVisible();
	bool shouldStopTelestraterDrawing();
    void endDrag(Vector2 fingerPos);
    void moveDrag(Vector2 fingerPos);
    void beginDrag(Vector2 fingerPos);
    void endPinchAt(Vector2 fingerPos1, Vector2 fingerPos2);
    void movePinchAt(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
    void beginPinchAt(Vector2 fingerPos1, Vector2 fingerPos2);
    void doubleTapAt(Vector2 fingerPos);

	bool getAnimationsFlag();
	void swipeStore(int inValue);
	
	bool touchingSearchResults();	
	bool touchingStore();
	void incrementSearchScroll(float adjustment);
	
	void incrementAnimationsVerticalScroll(float adjustment);
	void incrementAnimationsScroll(float adjustment, Vector2 fingerPos);
	
	bool touchingAnimationsVerticalScroll();
	bool touchingAnimationsScroll();
	
	void incrementQuickviewsVerticalScroll(float adjustment);
	void incrementQuickviewsScroll(float adjustment, Vector2 fingerPos);
	
	bool touchingQuickviewsVerticalScroll();
	bool touchingQuickviewsScroll();
	
	void incrementQuizzesVerticalScroll(float adjustment);
	void incrementQuizzesScroll(float adjustment, Vector2 fingerPos);
	
	bool touchingQuizzesVerticalScroll();
	bool touchingQuizzesScroll();
	
	void enterQuizMenuMode();
	bool getIsQuizModeActive();
	void leaveQuizMenuMode();
	void enterQuizMode();
	void leaveQuizMode();
	bool getHasQuizBeenChosen();
	void setHasQuizBeenChosen(bool value);
	void setLastQuizChosen(string value);
	void displayQuiz();
	void displayFinalResults();
	
	bool getBeingDragged();
	
	void setBeingDragged(bool inValue);
	
	
	bool getShowViewMenu();
	void setShowViewMenu(bool inValue);
	
	
	bool getPurchased();
	bool getFreemium();
	void setInAppPurchaseFlag(bool value);
	
	bool getPreviewMode();
	
	bool getJoystickFlag();
}

public partial class guiMenu_iPhone : guiMenu
{
	IEnumerator emailScreenshot(bool includeLink)
	{
		tookScreenshot = true;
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
