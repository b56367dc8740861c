using UnityEngine;
using System.Collections.Generic;

// The phone menu's own state (the state it shares with the tablet menu is guiMenu's) and its start.
public partial class guiMenu_iPhone : guiMenu
{
	// the screens shown over the body
	protected bool showingEULA = true;
	protected bool contactUsFlag = false;
	protected bool shareFlag = false;
	protected bool askingToLeaveApp = false;
	protected bool billingDisabledFlag = false;
	protected bool landscapeFlag = false;

	// the frame rate warning
	protected bool frameRateWarningFlag = false;
	protected bool triggeredWarningFlag = false;
	protected bool dontShowInFuture = false;
	protected float triggeredWarningTime = 0;
	protected float lastWarningTime = 0;

	// the views menu: systemNames in the menu's order ("My Views" after them), the chosen one taken once the finger is up
	protected string[] systemNames = new string[] {"Regional", "Nervous", "Senses", "Skeletal", "Muscular", "Circulatory", "Respiratory", "Digestive", "Urinary", "Reproductive", "Endocrine", "Lymphatic"};
	protected int systemSelectionIndex = -1;
	protected int lateUpdateView = -1;
	protected bool lateUpdateViewReady = false;
	protected bool hasViewBeenSelected = false;
	protected string quickviewsSelection = string.Empty;
	protected string lastQuickviewsSelection = string.Empty;
	protected string quickviewsTimeline = string.Empty;
	protected float quickviewsScale = 848;
	protected string sceneToLoad = string.Empty;
	protected string myLibrarySelection = string.Empty;
	// the skeletal views the free version does not show
	protected List<int> skeletalHiddenViews = new List<int> {3, 7, 8, 10, 13, 15, 18};

	// the quizzes and animations menus
	protected string quizSystemName = string.Empty;
	protected int animationPackIndex = -1;
	protected int animationPackOffset = 0;

	// the menus' list and its scroll bar
	protected Vector2 scrollPosition = Vector2.zero;
	protected float scrollBarFadeTime = 0;
	protected float menuItemHeight = 80;
	protected GUISkin menuSkin;

	// the screen: the menu is laid out on a standard screen that transformMat scales to the real one
	protected float standardWidth = 0;
	protected float standardHeight = 0;
	protected float scaleRatioX = 1;
	protected float scaleRatioY = 1;
	protected Matrix4x4 transformMat = Matrix4x4.identity;
	protected int lastWidth = 0;
	protected int lastHeight = 0;
	protected Rect toolsRect;

	// the loading screen
	protected Texture2D[] spinnerTextures;
	protected int currentSpinner = 0;
	protected float lastTime = 0;
	protected Texture2D loadingScreenImage;
	protected string loadingScreenImageString = string.Empty;

	// the tab and thumbnails of the showing system (establishGUITextures)
	protected string landscapeString = string.Empty;
	protected string tabImageString = string.Empty;
	protected string lastTabImageString = string.Empty;
	protected Texture2D tabImage;
	protected string imagePath = string.Empty;
	protected string lastImagePath = string.Empty;
	protected string newImagePath = string.Empty;
	protected Texture2D[] thumbTexArray;
	protected int thumbTexLength = 0;

	// the messages over the bottom bar: a structure added, a view saved
	protected string addedDisplay = string.Empty;
	protected float addedTime = 0;
	protected string addedViewDisplay = string.Empty;
	protected float addedViewTime = 0;

	// the breadcrumb of the selected structure (its groups up to its system) and the add systems bar under the top bar
	protected float breadcrumbHeight = 30;
	protected float addSystemsHeight = 0;
	protected GameObject lastBreadcrumbObj;
	protected List<GameObject> ancestorList;
	protected Rect[] bcRect;
	protected string[] bcText;

	// the search: the keyboard, the results list above the bottom bar (resultsHeights: each result's height) and its messages
	protected bool kbWasOpened = false;
	protected bool noResultsShowing = false;
	protected float tooSmallTime = 5;
	protected Rect searchResultsRect;
	protected float searchResultsHeight = 0;
	protected float calcedSearchHeight = 0;
	protected float searchItemHeight = 40;
	protected float resultsPerPage = 4;
	protected UnityScript.Lang.Array resultsHeights;

	// the store's purchase screen
	protected float boxWidth = 0;
	protected float boxHeight = 0;

	// a screenshot being e-mailed
	protected bool tookEmailingScreenshot = false;

	// guiMenu's start, then the phone's: its skins (drawTopBar switches them with the colour mode), the loading
	// spinner's frames and the menus' sizes for the retina factor
	public override void Start() {
		base.Start();
		vbSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + (skinMode == "DARK" ? "VB_GUISkin_iphone_dark" : "VB_GUISkin_iphone") + (retinaDisplay == false ? "" : "_retina")) as GUISkin;
		menuSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_iphone" + (retinaDisplay == false ? "" : "_retina")) as GUISkin;
		spinnerTextures = new Texture2D[8];
		for (int i = 0; i < spinnerTextures.Length; i++)
			spinnerTextures[i] = Resources.Load("textures/global/universal/im_spinner_0" + (i + 1)) as Texture2D;
		menuItemHeight *= getRetinaFactor();
		searchItemHeight *= getRetinaFactor();
		breadcrumbHeight *= getRetinaFactor();
		toggleButtons("home");	// the phone starts on its home screen
	}
}
