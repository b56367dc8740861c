using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// guiMenu's state and the members the other scripts call on it (those that need the other scripts' classes
// beyond the ones in the build so far are in guiMenu.Screens.cs).
public partial class guiMenu : MonoBehaviour
{
	protected ReferenceManager refMan;
	protected TextboxManager textboxMgr;
	protected SelectionFunctions selectionFunctionsReference;
	protected VisibilityFunctions visibilityFunctionsReference;
	protected UtilityFunctions utilityFunctionsReference;
	protected GUIFunctions guiFunctionsReference;

	// the app's version: the paid atlas, all body systems included (the freemium build starts unpaid)
	protected bool freemium = false;
	protected bool purchased = true;
	protected bool lastPurchased = false;
	protected bool isAmazonVersion = false;
	protected bool previewMode = false;

	protected bool retinaDisplay = false;
	protected bool testLandscape = false;
	protected bool landscapeFlag = false;
	protected bool touchingGUI = false;
	protected bool beingDragged = false;
	protected bool movedInputFlag = false;
	protected bool touchStartedOnSearch = false;
	protected bool drawFlag = false;
	protected bool joystickFlag = false;
	protected bool addSystemsJoystickFlag = false;
	protected bool isQuizModeActive = false;
	protected bool hasQuizBeenChosen = false;
	protected Rect quizPanelRect; // where displayQuiz drew the quiz panel last
	protected bool textboxesVisible = false;
	protected bool showingDrawPopupWarning = false;
	protected bool homeFlag = true;
	protected bool contentLoaded = false;
	protected bool showTopBar = false;
	protected bool showLogo = false;
	protected bool overflowQuickviews = false;
	protected bool showViewMenu = false;

	// which panel or screen is showing
	protected bool quickviewsFlag = true;
	protected bool animationsFlag = false;
	protected bool notecardFlag = false;
	protected bool definitionFlag = false;
	protected bool toolsFlag = false;
	protected bool searchFlag = false;
	protected bool screenshotFlag = false;
	protected bool screenshotMode = false;
	protected bool helpFlag = false;
	protected bool moreFlag = false;
	protected bool storeFlag = false;
	protected bool contactFlag = false;
	protected bool otherAppsFlag = false;
	protected bool tipsFlag = false;
	protected bool selectSystemsFlag = false;
	protected bool addSystemsFlag = false;
	protected bool displayInAppPurchaseFlag = false;
	protected bool editScreensMode = false;
	protected bool editingNotecards = false;
	protected bool editNotecardTitle = false;
	protected bool customThumbsLoaded = false;
	protected bool customViewsGenderSwitch = false;
	protected bool genderChanged = false;
	protected bool inTabSwitch = false;
	protected bool waitForNextUpdateFlag = false;

	// search
	protected bool showSearch = false;
	protected bool showSearchResults = false;
	protected bool showSearchAZIndex = false;
	protected bool stringTooSmall = false;
	protected bool calculatedTextWidth = false;
	protected string searchString = string.Empty;
	protected string tempString = string.Empty;
	protected Vector2 searchScrollPosition = Vector2.zero;
	protected int searchResultsWidth = 315;
	protected int searchResultsAddWidth = 0;
	protected int searchResultsSelectWidth = 0;
	protected int searchResultsGoToWidth = 0;
	protected string searchLetter = string.Empty;	// the letter picked in the A–Z index ("" for all)

	// keyboard, renaming, screenshots and notecards
	protected TouchScreenKeyboard keyboard;
	protected bool kbVisible = false;
	protected bool openedKeyboard = false;
	protected bool kbIsSearching = false;
	protected bool kbIsScreening = false;
	protected bool kbIsRenaming = false;
	protected bool needRename = false;
	protected bool needScreenshot = false;
	protected bool waitScreenshot = false;
	protected bool screenshotKeyboard = false;
	protected bool acceptedScreenshotName = false;
	protected bool tookScreenshot = false;
	protected bool emailScreenshot = false;
	protected bool screenshotMessage = false;
	protected float screenshotMessageTime = 0;
	protected string screenshotName = string.Empty;
	protected string screenshotString = string.Empty;
	protected string lastScreenshotURL = string.Empty;
	protected int waitUntilNextUpdateForScreenshot = -1;
	protected int saveNotecardType = 0;
	protected int maxViewNameLength = 30;
	protected int renameScreensTarget = -1;
	protected string viewNameString = string.Empty;
	protected string previousNameString = string.Empty;
	protected int editNotecardIndex = -1;
	protected int editNotecardSection = -1;
	protected int editNotecardSystem = -1;
	protected Texture2D currNotecardTex;

	// shared links
	protected string hostString = string.Empty;
	protected bool shareLinkVersionFlag = false;
	protected bool shareLinkOlder = false;
	protected bool shareLinkFreemiumSenseFlag = false;
	protected bool shareLinkFrenchSenseFlag = false;

	// extra scenes (a sense organ shown on its own) and the views that wait for them
	protected string currExtraScene = string.Empty;
	protected bool loadingExtraScene = false;
	protected bool loadingExtraSceneCustom = false;
	protected string loadingExtraSceneGoTo = string.Empty;

	// the store: one screen per animation pack (the freemium build puts All Body Systems first)
	protected int availablePurchases = 8;
	protected int currentPurchaseScreen = 0;
	protected int animationsPackOffset = 0;
	protected int inAppDotSpacing = 10;
	protected bool[] purchasedFlags = new bool[8];
	protected string[] purchasedStrings = new string[] {"_pack1Purchased", "_pack2Purchased", "_pack3Purchased", "_pack4Purchased", "_pack5Purchased", "_pack6Purchased", "_pack7Purchased", "_pack8Purchased"};
	protected string[] purchasingStrings = new string[] {"_pack1Purchasing", "_pack2Purchasing", "_pack3Purchasing", "_pack4Purchasing", "_pack5Purchasing", "_pack6Purchasing", "_pack7Purchasing", "_pack8Purchasing"};
	protected string[] currencyStrings = new string[8];
	protected string[] downloadIDs = new string[8];
	protected float[] downloadProgress = new float[8];

	// the thumbnail galleries: one row per system, quiz system or animation pack
	protected string[] quickviewsSections;
	protected string[] systemsSections;
	protected string[] quizzesSections = new string[] {"skeletal", "muscular", "nervous", "circulatory", "respiratory", "digestive", "urinary", "reproductive"};
	protected string[] systems;
	protected Hashtable thumbSystemList = new Hashtable();
	protected Vector2[] quickviewsPos = new Vector2[12];
	protected Vector2[] quizzesPos = new Vector2[8];
	protected Vector2[] animationsPos = new Vector2[6];
	protected float[] quickviewsMaxScroll = new float[12];
	protected float[] quizzesMaxScroll = new float[8];
	protected float[] animationsMaxScroll = new float[6];
	protected float[] quickviewsFadeTime = new float[13];
	protected float[] quizzesFadeTime = new float[8];
	protected float[] animationsFadeTime = new float[6];
	protected Vector2 quickviewsVerticalPos = Vector2.zero;
	protected Vector2 quizzesVerticalPos = Vector2.zero;
	protected Vector2 animationsVerticalPos = Vector2.zero;
	protected Vector2 storedPos = Vector2.zero;
	protected Vector2 touchPos = Vector2.zero;
	protected float thumbScrollStart = 0;
	protected float thumbSectionHeight = 0;
	protected int thumbButtonHeight = 125;
	protected float verticalMaxScroll = 0;
	protected string lastQuizChosen = string.Empty;

	// layout
	protected float topBarHeight = 50;
	protected float bottomBarHeight = 50;
	protected float navButtonWidth = 120;
	protected float navButtonHeight = 30;
	protected float navBottom = 0;
	protected int landscapeOffset = 0;
	protected int tabOffset = 0;
	protected int ppOrientation = 0;
	protected int loadContent = 0;
	protected int lastCullingMask = -1;
	protected string screenMode = "MAX";
	protected string skinMode = "LIGHT";
	protected string bgString = string.Empty;
	protected string retinaString = string.Empty;
	protected string texFolder = "standard";
	protected string autoCameraLabel = "Auto On";
	protected string activeHelpTab = string.Empty;
	protected string addedGenderDisplay = string.Empty;
	protected float addedGenderTime = 0;
	protected Rect bottomBarRect;
	protected Rect drawRect;
	protected Rect controlRect;
	protected Rect definitionRect;
	protected Rect helpRect;
	protected Rect moreRect;
	protected Rect contactRect;
	protected Rect otherAppsRect;
	protected Rect selectSystemsRect;
	protected Rect selectSystemsPopUpRect;
	protected Rect addSystemsRect;
	protected Rect addSystemsPopUpRect;
	protected GUISkin vbSkin;
	protected GUISkin homeScreenSkin;
	protected GameObject wheel;

	// the spinner: frames turned every .15 s while "_vb_showSpinner" is 1
	protected Texture2D[] spinnerFrames;
	protected int spinnerFrame = 0;
	protected float spinnerFrameTime = 0;

	// what the Back key (escape) does while a screen of the bars is open
	protected static Action backFunction;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		textboxMgr = refMan.textboxManager();
		selectionFunctionsReference = refMan.selectionFunctions();
		visibilityFunctionsReference = refMan.visibilityFunctions();
		utilityFunctionsReference = refMan.utilityFunctions();
		guiFunctionsReference = refMan.guiFunctions();
		wheel = GameObject.Find("Wheel");
		// a retina screen has twice the points of the first iPad (768) or iPhone (320) on its short side
		int shortSide = Mathf.Min(Screen.width, Screen.height);
		retinaDisplay = (refMan.universalMaster.getActiveVersion() == "IPAD") ? shortSide >= 1536 : shortSide >= 640;
		topBarHeight *= getRetinaFactor();
		bottomBarHeight *= getRetinaFactor();
		navButtonWidth *= getRetinaFactor();
		navButtonHeight *= getRetinaFactor();
		inAppDotSpacing *= getRetinaFactor();
		bottomBarRect = new Rect(0, Screen.height - bottomBarHeight, Screen.width, bottomBarHeight);
	}

	// the systems of the body (the children of its "component"), as the Systems popup lists them
	protected virtual void findSystems() {
		Transform component = GameObject.Find("component").transform;
		systems = new string[component.childCount];
		for (int i = 0; i < component.childCount; i++)
			systems[i] = component.GetChild(i).name;
	}

	// the spinner, turning in the middle of the screen
	public virtual void displaySpinner() {
		if (spinnerFrames == null) {
			spinnerFrames = new Texture2D[8];
			for (int i = 0; i < spinnerFrames.Length; i++)
				spinnerFrames[i] = Resources.Load("textures/global/universal/im_spinner_0" + (i + 1)) as Texture2D;
		}
		if (Time.time - spinnerFrameTime >= .15f) {
			spinnerFrameTime = Time.time;
			spinnerFrame = (spinnerFrame + 1) % spinnerFrames.Length;
		}
		GUI.DrawTexture(new Rect((Screen.width - 58 * getRetinaFactor()) / 2, (Screen.height - 58 * getRetinaFactor()) / 2, 58 * getRetinaFactor(), 58 * getRetinaFactor()), spinnerFrames[spinnerFrame]);
	}

	public static void ShowSpinner() {
		PlayerPrefs.SetInt("_vb_showSpinner", 1);
	}

	public static void HideSpinner() {
		PlayerPrefs.SetInt("_vb_showSpinner", 0);
	}

	public virtual void unloadSpinner() {
		HideSpinner();
		destroySpinnerTextures();
	}

	public virtual void destroySpinnerTextures() {
		spinnerFrames = null;
		Resources.UnloadUnusedAssets();
	}

	// the Back key runs the function the open screen registered, else the menu's own handling (Update)
	public static void RegisterBackFunction(Action function) {
		backFunction = function;
	}

	public static void ClearBackFunction() {
		backFunction = null;
	}

	public virtual bool getRetinaDisplay() {
		return retinaDisplay;
	}

	public virtual int getRetinaFactor() {
		return retinaDisplay ? 2 : 1;
	}

	// the touch began on the menu's bars (see Update), on the tool column (unless excluded), on an open pop-up, on the
	// search results, on the thumbnail rows, the open atlas grid (it holds thumbnails) or the open store, or while a popup
	// waits for an answer, so the body leaves it alone (a drag there scrolls them only)
	public virtual bool checkTouch(bool excludeNav) {
		Vector2 pos = pointerPosition();
		return touchingGUI || isPopupDisplayed() || (!excludeNav && controlRect.Contains(pos)) || (addSystemsFlag && addSystemsPopUpRect.Contains(pos)) || (selectSystemsFlag && selectSystemsPopUpRect.Contains(pos)) ||
			touchingSearchResults() || touchingQuickviewsVerticalScroll() || touchingQuizzesVerticalScroll() || touchingAnimationsVerticalScroll() || refMan.gridScreen().thumbsParent.childCount > 0 ||
			IAPManager.instance.gameObject.activeInHierarchy;
	}

	public virtual bool DrawActive() {
		return drawFlag;
	}

	public virtual bool isInScrollView() {
		return beingDragged;
	}

	public virtual int getQuickviewsTabWidth() {
		return tabOffset;
	}

	public virtual int getLandscapeOffset() {
		return landscapeOffset;
	}

	public virtual bool getJoystickFlag() {
		return joystickFlag;
	}

	public virtual void doubleTapAt(Vector2 fingerPos) {
		if (textboxesVisible && !showingDrawPopupWarning)
			textboxMgr.DoubleTap(fingerPos);
	}

	public virtual bool getIsQuizModeActive() {
		return isQuizModeActive;
	}

	public virtual void enterQuizMode() {
		isQuizModeActive = true;
		hasQuizBeenChosen = true;
	}

	public virtual void leaveQuizMode() {
		isQuizModeActive = false;
		refMan.quizUIScreen().gameObject.SetActive(false);
	}

	public virtual void leaveQuizMenuMode() {
		isQuizModeActive = false;
		hasQuizBeenChosen = false;
	}

	public virtual bool getHasQuizBeenChosen() {
		return hasQuizBeenChosen;
	}

	public virtual void setHasQuizBeenChosen(bool value) {
		hasQuizBeenChosen = value;
	}

	public virtual void setLastQuizChosen(string value) {
		lastQuizChosen = value;
	}

	// the running quiz: its question, then whether the answer (the structure selected) was right
	public virtual void displayQuiz() {
		QuizManager quizManager = refMan.quizManager();
		Rect panel = new Rect(20 * getRetinaFactor(), Screen.height - bottomBarHeight - 130 * getRetinaFactor(), Screen.width - 40 * getRetinaFactor(), 120 * getRetinaFactor());
		quizPanelRect = panel;
		GUI.Box(panel, string.Empty, "quizPanel");
		GUI.Label(new Rect(panel.x + 10 * getRetinaFactor(), panel.y + 5 * getRetinaFactor(), panel.width - 20 * getRetinaFactor(), 25 * getRetinaFactor()), "Question " + (quizManager.questionIdx + 1) + " of " + quizManager.chosenQuiz.questions.Count, "quizText");
		GUI.Label(new Rect(panel.x + 10 * getRetinaFactor(), panel.y + 30 * getRetinaFactor(), panel.width - 20 * getRetinaFactor(), 40 * getRetinaFactor()), quizManager.getCurrentQuestion().prompt, "quizText");
		Rect left = new Rect(panel.x + 10 * getRetinaFactor(), panel.yMax - 45 * getRetinaFactor(), 150 * getRetinaFactor(), 35 * getRetinaFactor());
		Rect middle = new Rect(panel.x + (panel.width - 150 * getRetinaFactor()) / 2, left.y, 150 * getRetinaFactor(), left.height);
		Rect right = new Rect(panel.xMax - 160 * getRetinaFactor(), left.y, 150 * getRetinaFactor(), left.height);

		if (!quizManager.showingFeedback) {
			if (GUI.Button(left, "Submit"))
				quizManager.gradeCurrentQuestion();
		}
		else if (quizManager.lastQuestionCorrect) {
			GUI.Label(middle, "Correct!", "quizText");
			if (GUI.Button(left, "Next"))
				quizManager.advanceQuestion();
		}
		else if (quizManager.remainingTries > 0 && !quizManager.sawAnswer) {
			GUI.Label(middle, "Incorrect. Tries left: " + quizManager.remainingTries, "quizText");
			if (GUI.Button(left, "Try Again"))
				quizManager.showingFeedback = false;
			if (GUI.Button(right, "Show Answer")) {
				quizManager.selectCorrectAnswer();
				quizManager.sawAnswer = true;
			}
		}
		else {
			if (!quizManager.sawAnswer) {
				quizManager.selectCorrectAnswer();
				quizManager.sawAnswer = true;
			}
			GUI.Label(middle, "The answer is selected.", "quizText");
			if (GUI.Button(left, "Next"))
				quizManager.advanceQuestion();
		}
		if (quizManager.isQuizInProgress() && GUI.Button(new Rect(panel.xMax - 160 * getRetinaFactor(), panel.y + 5 * getRetinaFactor(), 150 * getRetinaFactor(), 30 * getRetinaFactor()), "End Quiz")) {
			quizManager.endQuiz();
			hasQuizBeenChosen = false;
		}
	}

	// the score of the quiz just finished
	public virtual void displayFinalResults() {
		QuizManager quizManager = refMan.quizManager();
		Rect panel = new Rect((Screen.width - 400 * getRetinaFactor()) / 2, (Screen.height - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(panel, refMan.quizManager().quizFullName + "\nYou answered " + quizManager.correctQuestions + " of " + quizManager.chosenQuiz.questions.Count + " questions correctly.", "quizPanel");
		if (GUI.Button(new Rect(panel.x + (panel.width - 150 * getRetinaFactor()) / 2, panel.yMax - 50 * getRetinaFactor(), 150 * getRetinaFactor(), 40 * getRetinaFactor()), "Done")) {
			quizManager.endQuiz();
			hasQuizBeenChosen = false;
			refMan.quickviewLoader().reloadCurrentView();
		}
	}

	// the controls the body is moved with on the screen: the joystick and the wheel
	public virtual void toggleControls(bool inValue) {
		refMan.main_VB().setJoystickEnabled(inValue);
		refMan.main_VB().setWheelEnabled(inValue);
	}

	// the top bar
	public virtual void toggleHeader(bool inValue) {
		showTopBar = inValue;
	}

	// opens the named panel ("addSystems", "definition", "share"; "maximize" and "" for none) and closes the others
	public virtual void toggleButtons(string inValue) {
		if (inValue != "addSystems" && addSystemsFlag) {
			addSystemsFlag = false;
			if (addSystemsJoystickFlag) {
				addSystemsJoystickFlag = false;
				refMan.main_VB().setJoystickEnabled(true);
				refMan.main_VB().setWheelEnabled(true);
			}
		}
		if (inValue != "definition")
			definitionFlag = false;
		if (inValue != "share")
			screenshotFlag = false;
		selectSystemsFlag = false;
		toolsFlag = false;
		helpFlag = false;
		moreFlag = false;
		storeFlag = false;
		contactFlag = false;
		otherAppsFlag = false;
	}

	public virtual void setInAppPurchaseFlag(bool value) {
		displayInAppPurchaseFlag = value;
	}

	// the body's viewport: the whole screen, except the store's preview area in preview mode (see Update)
	public virtual void reposition(bool inValue) {
		if (inValue || !previewMode)
			refMan.main_VB().getMainCameraObj().camera.rect = new Rect(0, 0, 1, 1);
	}

	public virtual bool getPreviewMode() {
		return previewMode;
	}

	public virtual bool getFreemium() {
		return freemium;
	}

	public virtual bool getPurchased() {
		return purchased;
	}

	public virtual void unloadThumbTextures() {
		thumbSystemList.Clear();
		Resources.UnloadUnusedAssets();
	}

	// a full-screen panel or a pop-up of the column or the top bar is showing over the body (Back closes it)
	public virtual bool isFullScreenGUIShowing() {
		return definitionFlag || toolsFlag || helpFlag || showSearchResults || displayInAppPurchaseFlag || tipsFlag || currNotecardTex != null || addSystemsFlag || selectSystemsFlag;
	}

	// a popup is waiting for an answer, so what lies under it takes no touch
	public virtual bool isPopupDisplayed() {
		return showingDrawPopupWarning || displayInAppPurchaseFlag || tipsFlag || TouchScreenKeyboard.visible;
	}

	protected virtual Vector2 pointerPosition() {
		return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
	}

	public virtual bool touchingHelp() {
		return helpFlag && helpRect.Contains(pointerPosition());
	}

	// the search results list on the right, between the bars
	public virtual bool touchingSearchResults() {
		if (!showSearch && !showSearchResults && !stringTooSmall)
			return false;
		return new Rect(Screen.width - searchResultsWidth, topBarHeight, searchResultsWidth, Screen.height - topBarHeight - bottomBarHeight).Contains(pointerPosition());
	}

	public virtual bool touchingTableUI() {
		return touchingSearchResults();
	}

	// a row's scroll position under it, shown for a moment after the row was scrolled
	public virtual void displayHorizontalScrubber(Rect drawRegion, float pos, float max, float fadeTime) {
		if (max <= drawRegion.width || Time.time - fadeTime >= 1.5f)
			return;
		Color previousColor = GUI.color;
		if (Time.time - fadeTime > 1f)
			GUI.color = new Color(previousColor.r, previousColor.g, previousColor.b, 1 - (Time.time - fadeTime - 1f) * 2);
		GUI.Box(new Rect(drawRegion.x + pos / max * drawRegion.width, drawRegion.y, drawRegion.width * drawRegion.width / max, drawRegion.height), string.Empty, "scrubber");
		GUI.color = previousColor;
	}

	// extra scenes: a sense organ's own scene, loaded beside the body; the view that asked for it runs once it is in
	public virtual string getExtraScene() {
		return currExtraScene;
	}

	public virtual string GetCurrExtraScene() {
		return currExtraScene;
	}

	// a view or notecard was saved in the library: the saving is over, and the menu says so (message: its text's id)
	public virtual void FavoritesSaved(string name, string message = "xxx_added_my_views") {
		needScreenshot = false;
		waitScreenshot = false;
		customThumbsLoaded = false;
		screenshotString = name + " " + (refMan.systemLoader().uiTextHash[message] as string);
		screenshotMessage = true;
		screenshotMessageTime = Time.time;
	}

	// the screen turns with the device again, unless drawing has stopped it
	public virtual void AdjustAutoRotate(bool val) {
		bool rotate = val && PlayerPrefs.GetInt("_rotationStopped") == 0;
		Screen.autorotateToPortrait = rotate;
		Screen.autorotateToPortraitUpsideDown = rotate;
		Screen.autorotateToLandscapeLeft = rotate;
		Screen.autorotateToLandscapeRight = rotate;
	}

	// a list of the uGUI screens is being dragged, so the body does not turn
	public virtual void setDraggingUI(bool val) {
		beingDragged = val;
	}

	public virtual void backgroundButton() {
		if (skinMode == "DARK") {
			skinMode = "LIGHT";
			refMan.main_VB().getMainCameraObj().camera.backgroundColor = Color.white;
			if (retinaDisplay) {
				vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_retina");
				wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/retina/light/wheel_retina");
			} else {
				vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin");
				wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/standard/light/wheel");
			}
		} else {
			skinMode = "DARK";
			refMan.main_VB().getMainCameraObj().camera.backgroundColor = Color.black;
			if (retinaDisplay) {
				vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_retina_dark");
				wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/retina/dark/wheel_retina_dark");
			} else {
				vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_dark");
				wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/standard/dark/wheel_dark");
			}
		}
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public virtual bool isTextboxesVisible() {
		return textboxesVisible;
	}

	// the share panel
	public virtual void shareButton() {
		screenshotFlag = !screenshotFlag;
		if (screenshotFlag)
			toggleButtons("share");
	}

	public virtual void RateUsButton() {
		screenshotFlag = false;
		if (isAmazonVersion)
			Application.OpenURL(freemium ? "http://www.amazon.com/gp/mas/dl/android?p=com.example.atlassp" : "http://www.amazon.com/gp/mas/dl/android?p=com.example.atlasandroid");
		else
			Application.OpenURL(freemium ? "https://play.google.com/store/apps/details?id=com.example.atlassp&hl=en" : "https://play.google.com/store/apps/details?id=com.example.atlasandroid&hl=en");
	}

	// the screen as a PNG file in the app's data folder; lastScreenshotURL is its path
	public virtual void saveScreenshot() {
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply();
		string folder = System.IO.Path.Combine(Application.persistentDataPath, "Screenshots");
		System.IO.Directory.CreateDirectory(folder);
		lastScreenshotURL = System.IO.Path.Combine(folder, "Screenshot_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
		System.IO.File.WriteAllBytes(lastScreenshotURL, tex.EncodeToPNG());
		Destroy(tex);
	}

	// selecting more than one structure at a time
	public virtual void multiSelectButton() {
		refMan.main_VB().setShiftDown(!refMan.main_VB().getShiftDown());
		toolsFlag = false;
	}

	public virtual bool getBeingDragged() {
		return beingDragged;
	}

	public virtual void setBeingDragged(bool inValue) {
		beingDragged = inValue;
	}

	public virtual bool getShowViewMenu() {
		return showViewMenu;
	}

	public virtual void setShowViewMenu(bool inValue) {
		showViewMenu = inValue;
	}

	public virtual GUISkin getSkin() {
		return vbSkin;
	}

	public virtual float getTopBarHeight() {
		return topBarHeight;
	}

	public virtual float getBottomBarHeight() {
		return bottomBarHeight;
	}

	public virtual bool getLandscapeFlag() {
		return landscapeFlag;
	}

	public virtual void setLandscapeFlag(bool newValue) {
		landscapeFlag = newValue;
	}

	public virtual bool getTestLandscape() {
		return testLandscape;
	}

	public virtual bool getNeedScreenshot() {
		return needScreenshot;
	}

	public virtual bool getWaitScreenshot() {
		return waitScreenshot;
	}

	public virtual bool getGenderChanged() {
		return genderChanged;
	}

	public virtual int getLastCullingMask() {
		return lastCullingMask;
	}

	public virtual void setLastCullingMask(int newValue) {
		lastCullingMask = newValue;
	}

	public virtual bool getInTabSwitch() {
		return inTabSwitch;
	}

	public virtual void setInTabSwitch(bool newValue) {
		inTabSwitch = newValue;
	}
}
