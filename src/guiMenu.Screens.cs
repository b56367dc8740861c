using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// guiMenu's members that need the classes of the other scripts (quickviews, library, store, drawing, gender):
// the screens OnGUI draws, the extra scenes, the saved views and the buttons of the bars.
public partial class guiMenu : MonoBehaviour
{
	protected CustomNotecard currNotecard;
	protected QuickviewObject loadingExtraSceneView;
	protected CustomView loadingExtraSceneCustomView;
	protected CustomView genderSwitchView;

	protected QuickviewSaver viewSaverReference {
		get { return refMan.quickviewSaver(); }
	}

	// draws the menu's screens as their flags say; a popup or a full-screen panel goes first so that it takes the touch
	public virtual void OnGUI() {
		GUI.skin = vbSkin;
		if (showingDrawPopupWarning) {
			displayDrawWarning(Screen.width, Screen.height);
			GUI.enabled = false;
		}

		if (displayInAppPurchaseFlag) {
			displayInAppPurchaseButtons();
			displayInAppPurchaseFreemium();
		}
		else if (tipsFlag) {
			displayTips();
		}
		else if (refMan.systemLoader().startLoad && !refMan.systemLoader().finishedLoading) {
			displaySpinner();
		}
		else if (refMan.timelineManager().initialized || PlayerPrefs.GetInt("_load_content") == 0) {
			// make sure that the content is not reloaded over top of itself
			contentLoaded = true;

			if (selectSystemsFlag)
				displaySelectSystems();
			if (addSystemsFlag) {
				if (systems == null)
					findSystems();
				displayAddSystems();
			}
			if (otherAppsFlag)
				displayOtherApps(new Rect(0, 0, Screen.width, Screen.height));

			if (refMan.quizManager().isQuizInProgress())
				displayQuiz();
			else if (refMan.quizManager().isShowingFinalResults())
				displayFinalResults();

			if (currNotecardTex != null || notecardFlag)
				drawNotecardMenu();
			else if (refMan.quickviewLoader().quickviewsSelection != string.Empty) {
				if (animationsFlag)
					showAnimationsThumbs();
				else if (isQuizModeActive)
					showQuizzesThumbs();
				else
					showQuickviewsThumbs();
			}

			if (!drawFlag && !previewMode)
				displayTopBar(new Rect(0, 0, Screen.width, topBarHeight));
			if (refMan.quickviewLoader().quickviewsSelection == string.Empty && !drawFlag && !previewMode && screenMode == "MAX")
				displayNavButtons();
			if (!previewMode)
				searchCheck();

			if (addedGenderDisplay != string.Empty && (Time.time - addedGenderTime) < 3)
				displayAddedInfo(addedGenderDisplay, string.Empty);
			else
				addedGenderDisplay = string.Empty;

			if (genderChanged) {
				GUI.Box(new Rect(0, topBarHeight, Screen.width, Screen.height - bottomBarHeight - topBarHeight), string.Empty, "whiteBox");
				genderChanged = false;
			}

			// draw mode: the drawing overlay and the notes on it
			if (refMan.telestrater().telestraterIsActive())
				GUI.Box(refMan.telestrater().texturePosition, string.Empty, "TS_Overlay");
			if (drawFlag && textboxesVisible && !showingDrawPopupWarning)
				textboxMgr.Draw();

			if (screenshotMessage) {
				if ((Time.time - screenshotMessageTime) < 3.5f) {
					int height = (int)(GUI.skin.GetStyle("addedObject").CalcHeight(new GUIContent(screenshotString), 400 * getRetinaFactor()) + 14 * getRetinaFactor());
					GUI.Box(new Rect(Screen.width - 400 * getRetinaFactor(), Screen.height - bottomBarHeight - height, 400 * getRetinaFactor(), height), screenshotString, "addedObject");
				}
				else
					screenshotMessage = false;
			}
		}

		GUI.enabled = true;
		if (PlayerPrefs.GetInt("_vb_showSpinner") == 1)
			displaySpinner();
	}

	// the "Leaving Create Notecard" question where the device has no alert of its own (the editor), centred on a
	// screen of that size
	public virtual void displayDrawWarning(float width, float height) {
		Rect popup = new Rect((width - 400 * getRetinaFactor()) / 2, (height - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, "Leaving Create Notecard\n" + (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "popupBox");
		if (GUI.Button(new Rect(popup.x + 20 * getRetinaFactor(), popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Ok")) {
			showingDrawPopupWarning = false;
			AlertButtonClicked("Ok");
		}
		if (GUI.Button(new Rect(popup.xMax - 190 * getRetinaFactor(), popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Cancel"))
			showingDrawPopupWarning = false;
	}

	// the store's buttons, laid over the images displayInAppPurchaseFreemium draws
	public virtual void displayInAppPurchaseButtons() {
		// close
		if (GUI.Button(new Rect(Screen.width - 41 * getRetinaFactor(), 2 * getRetinaFactor(), 31 * getRetinaFactor(), 36 * getRetinaFactor()), string.Empty, "noBG"))
			toggleInAppPurchase(false);
		// restore purchases
		if (GUI.Button(new Rect(8 * getRetinaFactor(), 7 * getRetinaFactor(), 54 * getRetinaFactor(), 31 * getRetinaFactor()), string.Empty, "noBG")) {
			PlayerPrefs.SetInt("_restoringPurchase", 1);
			toggleInAppPurchase(false);
		}
		// buy the one shown
		if (GUI.Button(new Rect((Screen.width - 190 * getRetinaFactor()) / 2, Screen.height - 98 * getRetinaFactor(), 190 * getRetinaFactor(), 29 * getRetinaFactor()), string.Empty, "noBG")) {
			if (!purchasedFlags[currentPurchaseScreen] && currencyStrings[currentPurchaseScreen] != "PURCHASED" && currencyStrings[currentPurchaseScreen] != "UNAVAILABLE" && currencyStrings[currentPurchaseScreen] != "DOWNLOADING") {
				PlayerPrefs.SetInt(purchasingStrings[currentPurchaseScreen], 1);
				toggleInAppPurchase(false);
			}
		}
		// one dot per purchase
		for (int i = 0; i < availablePurchases; i++) {
			if (GUI.Button(new Rect(Screen.width / 2 - ((availablePurchases - 1) * (15 * getRetinaFactor() + inAppDotSpacing) + 15 * getRetinaFactor()) / 2 + i * (15 * getRetinaFactor() + inAppDotSpacing), Screen.height - 30 * getRetinaFactor(), 15 * getRetinaFactor(), 15 * getRetinaFactor()), string.Empty, "noBG"))
				currentPurchaseScreen = i;
		}
	}

	// the quizzes gallery opens (its rows: quizzesSections)
	public virtual void enterQuizMenuMode() {
		isQuizModeActive = true;
		hasQuizBeenChosen = false;
		animationsFlag = false;
		quickviewsFlag = true;
		refMan.quickviewLoader().quickviewsSelection = quizzesSections[0];
	}

	// the store over the whole screen
	public virtual void toggleInAppPurchase(bool inValue) {
		displayInAppPurchaseFlag = inValue;
		if (inValue) {
			toggleButtons(string.Empty);
			if (!refMan.externalAssetFunctions().freemiumStoreLoaded && !refMan.externalAssetFunctions().freemiumStoreLoading)
				StartCoroutine(refMan.externalAssetFunctions().loadFreemiumStoreAssets());
		} else {
			previewMode = false;
			refMan.externalAssetFunctions().unloadFreemiumStoreAssets();
			reposition(true);
		}
	}

	// the freemium build's interactive preview of the whole body, under the store's header
	public virtual void openPreview() {
		PlayerPrefs.SetInt("openPreview", 0);
		previewMode = true;
		currentPurchaseScreen = 0;
		toggleInAppPurchase(true);
	}

	public virtual void leaveHomeScreen() {
		homeFlag = false;
		if (refMan.externalAssetFunctions().otherProductsLoaded)
			refMan.externalAssetFunctions().unloadOtherProductsAssets();
	}

	// the textures the showing gallery needs: each system's quickview thumbnails
	public virtual void establishGUITextures() {
		if (refMan.quickviewLoader().quickviewsSelection != string.Empty && !isQuizModeActive && !animationsFlag && thumbSystemList.Count == 0)
			loadAllQuickviewsThumbs();
	}

	public virtual void loadAllQuickviewsThumbs() {
		for (int i = 0; i < quickviewsSections.Length; i++)
			loadQuickviewsThumbs(quickviewsSections[i]);
	}

	// a vertical scroll of whatever list is showing
	public virtual void incrementScroll(float adjustment) {
		if (showSearchResults)
			incrementSearchScroll(adjustment);
		else if (animationsFlag)
			incrementAnimationsVerticalScroll(adjustment);
		else if (isQuizModeActive)
			incrementQuizzesVerticalScroll(adjustment);
		else
			incrementQuickviewsVerticalScroll(adjustment);
	}

	// a row of the quizzes gallery: the quizzes of one system; a quiz starts when tapped
	public virtual void displayHorizontalQuizzesScroll(string system, int systemNumber) {
		List<Quiz> quizList = null;
		switch (system) {
			case "skeletal": quizList = refMan.quizManager().skeletalQuizViews; break;
			case "muscular": quizList = refMan.quizManager().muscularQuizViews; break;
			case "nervous": quizList = refMan.quizManager().nervousQuizViews; break;
			case "circulatory": quizList = refMan.quizManager().circulatoryQuizViews; break;
			case "respiratory": quizList = refMan.quizManager().respiratoryQuizViews; break;
			case "digestive": quizList = refMan.quizManager().digestiveQuizViews; break;
			case "urinary": quizList = refMan.quizManager().urinaryQuizViews; break;
			case "reproductive": quizList = refMan.quizManager().reproductiveQuizViews; break;
		}
		int panelWidth = 155 * getRetinaFactor();
		int spacingWidth = 15 * getRetinaFactor();
		int horizontalPos = spacingWidth / 2;
		int thumbTitleVerticalPos = (int)(topBarHeight + thumbScrollStart + thumbSectionHeight * systemNumber + 30 * getRetinaFactor());
		string thumbBGSuffix = (skinMode == "DARK") ? "_black" : string.Empty;
		Texture2D thumbBGTex = Resources.Load("textures/global/universal/im_thumbnailborder_en_sd" + thumbBGSuffix) as Texture2D;
		GUI.Box(new Rect(29 * getRetinaFactor(), thumbTitleVerticalPos - 35 * getRetinaFactor(), Screen.width, 20 * getRetinaFactor()), refMan.systemLoader().uiTextHash[system + "quizzes"] as string, "animationsHead");
		if (quizList == null)
			return;

		bool disabledState = GUI.enabled;
		Color previousColor = GUI.color;
		if (refMan.menuSwipeController().IsSwiping() || beingDragged || movedInputFlag) {
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1, 2);
		}
		quizzesPos[systemNumber] = GUI.BeginScrollView(new Rect(20 * getRetinaFactor(), thumbTitleVerticalPos, Screen.width - 60 * getRetinaFactor(), thumbButtonHeight + 25 * getRetinaFactor()), quizzesPos[systemNumber], new Rect(0, 0, (panelWidth + spacingWidth) * quizList.Count, thumbButtonHeight));
		for (int i = 0; i < quizList.Count; i++) {
			Quiz quiz = quizList[i];
			Texture2D thumb = Resources.Load("quiz/ipad/Quiz_" + system + "_thumb_" + ((i + 1 >= 10) ? string.Empty : "0") + (i + 1)) as Texture2D;
			if (GUI.Button(new Rect(horizontalPos, 5 * getRetinaFactor(), panelWidth, thumbButtonHeight), new GUIContent(quiz.shortName, thumb), "quickviewsThumb") && !touchingHelp()) {
				if (quiz.gender == "male" && refMan.genderManager().getGender() != "male")
					refMan.genderManager().switchToMaleViews();
				else if (quiz.gender == "female" && refMan.genderManager().getGender() != "female")
					refMan.genderManager().switchToFemaleViews();
				setLastQuizChosen(system);
				refMan.quizManager().quizFullName = quiz.fullName;
				hasQuizBeenChosen = true;
				refMan.quickviewLoader().lastQuickviewsSelection = system;
				refMan.quickviewLoader().quickviewsSelection = string.Empty;
				unloadThumbTextures();
				refMan.quizManager().startQuiz(quiz);
			}
			GUI.DrawTexture(new Rect(horizontalPos, 5 * getRetinaFactor(), panelWidth, 1 * getRetinaFactor()), thumbBGTex);
			GUI.DrawTexture(new Rect(horizontalPos, 5 * getRetinaFactor() + thumbButtonHeight, panelWidth, 1 * getRetinaFactor()), thumbBGTex);
			horizontalPos = horizontalPos + spacingWidth + panelWidth;
		}
		GUI.EndScrollView();
		GUI.enabled = disabledState;
		GUI.color = previousColor;
		quizzesMaxScroll[systemNumber] = (panelWidth + spacingWidth) * quizList.Count;
		displayHorizontalScrubber(new Rect(30 * getRetinaFactor(), thumbTitleVerticalPos + thumbButtonHeight + 30 * getRetinaFactor(), Screen.width - 75 * getRetinaFactor(), 5 * getRetinaFactor()), quizzesPos[systemNumber].x, quizzesMaxScroll[systemNumber], quizzesFadeTime[systemNumber]);
	}

	// a row of the animations gallery: the movies of one pack (pack counts from 1; start = the pack's first movie
	// in animationsLoader().animationsList, first = how many of them to skip); a free or bought movie plays when
	// tapped, a locked one opens its pack's store screen
	public virtual void displayHorizontalAnimationPackScroll(int first, int count, int start, int pack) {
		int row = pack - 1 - animationsPackOffset;
		PackObject packObject = refMan.animationsLoader().packList[row];
		int panelWidth = 155 * getRetinaFactor();
		int spacingWidth = 15 * getRetinaFactor();
		int horizontalPos = spacingWidth / 2;
		int thumbTitleVerticalPos = (int)(topBarHeight + thumbScrollStart + thumbSectionHeight * row + 30 * getRetinaFactor());
		string thumbBGSuffix = (skinMode == "DARK") ? "_black" : string.Empty;
		Texture2D thumbBGTex = Resources.Load("textures/global/universal/im_thumbnailborder_en_sd" + thumbBGSuffix) as Texture2D;
		GUI.Box(new Rect(29 * getRetinaFactor(), thumbTitleVerticalPos - 35 * getRetinaFactor(), Screen.width, 20 * getRetinaFactor()), packObject.title, "animationsHead");

		bool disabledState = GUI.enabled;
		Color previousColor = GUI.color;
		if (refMan.menuSwipeController().IsSwiping() || beingDragged || movedInputFlag) {
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1, 2);
		}
		animationsPos[row] = GUI.BeginScrollView(new Rect(20 * getRetinaFactor(), thumbTitleVerticalPos, Screen.width - 60 * getRetinaFactor(), thumbButtonHeight + 25 * getRetinaFactor()), animationsPos[row], new Rect(0, 0, (panelWidth + spacingWidth) * (count - first), thumbButtonHeight));
		for (int i = first; i < count; i++) {
			AnimationsObject animation = refMan.animationsLoader().animationsList[start + i];
			bool playable = animation.free || purchasedFlags[pack - 1 + animationsPackOffset];
			Texture2D thumb = Resources.Load("animations/thumbs/" + texFolder + "/anipack" + pack + "_thumb_" + ((i + 1 >= 10) ? string.Empty : "0") + (i + 1)) as Texture2D;
			if (GUI.Button(new Rect(horizontalPos, 5 * getRetinaFactor(), panelWidth, thumbButtonHeight), new GUIContent(animation.shortName, thumb), "quickviewsThumb") && !touchingHelp()) {
				if (playable)
					Handheld.PlayFullScreenMovie(animation.file);
				else {
					currentPurchaseScreen = pack - 1 + animationsPackOffset;
					toggleInAppPurchase(true);
				}
			}
			if (!playable)
				GUI.Box(new Rect(horizontalPos + 1 * getRetinaFactor(), 6 * getRetinaFactor(), 57 * getRetinaFactor(), 57 * getRetinaFactor()), Resources.Load("animations/thumbs/" + texFolder + "/im_locked_en" + thumbBGSuffix) as Texture2D, "noBG");
			GUI.DrawTexture(new Rect(horizontalPos, 5 * getRetinaFactor(), panelWidth, 1 * getRetinaFactor()), thumbBGTex);
			GUI.DrawTexture(new Rect(horizontalPos, 5 * getRetinaFactor() + thumbButtonHeight, panelWidth, 1 * getRetinaFactor()), thumbBGTex);
			horizontalPos = horizontalPos + spacingWidth + panelWidth;
		}
		GUI.EndScrollView();
		GUI.enabled = disabledState;
		GUI.color = previousColor;
		animationsMaxScroll[row] = (panelWidth + spacingWidth) * (count - first);
		displayHorizontalScrubber(new Rect(30 * getRetinaFactor(), thumbTitleVerticalPos + thumbButtonHeight + 30 * getRetinaFactor(), Screen.width - 75 * getRetinaFactor(), 5 * getRetinaFactor()), animationsPos[row].x, animationsMaxScroll[row], animationsFadeTime[row]);
	}

	public virtual void loadExtraScene(string sceneName, QuickviewObject view) {
		loadingExtraSceneView = view;
		loadingExtraSceneCustom = false;
		loadingExtraScene = true;
		Application.LoadLevelAdditive(sceneName);
	}

	public virtual void loadExtraSceneCustom(string sceneName, CustomView view) {
		loadingExtraSceneCustomView = view;
		loadingExtraSceneCustom = true;
		loadingExtraScene = true;
		Application.LoadLevelAdditive(sceneName);
	}

	// the loaded scene's root (named after the scene) joins the body and its structures are indexed; false while it is not in yet
	public virtual bool reparentExtraScene() {
		GameObject sceneRoot = GameObject.Find(currExtraScene);
		if (sceneRoot == null)
			return false;
		sceneRoot.transform.SetParent(GameObject.Find("Body").transform, true);
		XMLFunctions xmlFunctions = refMan.xmlFunctions();
		List<Component> renderers = new List<Component>();
		xmlFunctions.extraGameobjectIDHash[utilityFunctionsReference.getID(sceneRoot)] = sceneRoot;
		xmlFunctions.readModel(sceneRoot.transform, xmlFunctions.extraGameobjectIDHash, xmlFunctions.extraShaderHash, xmlFunctions.extraColorHash, renderers);
		xmlFunctions.extraRenderers = renderers.ToArray();
		return true;
	}

	// a loaded extra scene joins the body, then the view that waits for it runs (Update; the phone's too)
	public virtual void attachExtraScene() {
		if(loadingExtraScene && contentLoaded) {	
			loadingExtraScene = !reparentExtraScene();
		
			if(!loadingExtraScene) {
				unloadThumbTextures();
			
				if(!refMan.quizManager().quizInProgress) {
					if(loadingExtraSceneCustom) {
						refMan.visibilityFunctions().hideAllSystems();
						refMan.quickviewLoader().executeCustomView(loadingExtraSceneCustomView);
						loadingExtraSceneCustom = false;
					} else if(loadingExtraSceneGoTo != string.Empty) {
						refMan.selectionFunctions().deselectAll("placeholder");
						refMan.selectionFunctions().selectObjectByID(loadingExtraSceneGoTo);
				
						refMan.visibilityFunctions().hideAllSystems();
						refMan.visibilityFunctions().showObjectByID(loadingExtraSceneGoTo);
						refMan.visibilityFunctions().zoomObjectByID(loadingExtraSceneGoTo);
					
						if(refMan.xmlFunctions().extraGameobjectIDHash.ContainsKey(loadingExtraSceneGoTo) ) {
							refMan.selectionFunctions().lastSelectedObject = (GameObject)refMan.xmlFunctions().extraGameobjectIDHash[loadingExtraSceneGoTo];
						}
					
						loadingExtraSceneGoTo = string.Empty;
					} else {
						refMan.quickviewLoader().executeView(loadingExtraSceneView);
					}
				}
			}
		}
	}

	public virtual void destroyExtraScenes() {
		if (currExtraScene != string.Empty) {
			GameObject sceneRoot = GameObject.Find(currExtraScene);
			if (sceneRoot != null)
				Destroy(sceneRoot);
		}
		XMLFunctions xmlFunctions = refMan.xmlFunctions();
		xmlFunctions.extraGameobjectIDHash.Clear();
		xmlFunctions.extraShaderHash.Clear();
		xmlFunctions.extraTransparentHash.Clear();
		xmlFunctions.extraColorHash.Clear();
		xmlFunctions.extraExceptionObjects.Clear();
		xmlFunctions.extraExceptionObjectLists.Clear();
		xmlFunctions.extraRenderers = null;
		loadingExtraScene = false;
	}

	// runs a saved view as its thumbnail does: its gender first, then its scene
	protected virtual void runCustomView(CustomView view) {
		if (view.gender != refMan.genderManager().getGender()) {
			genderSwitchView = view;
			refMan.genderManager().setGender(view.gender);
			genderChanged = true;
			if (refMan.genderManager().getGender() == "female")
				addedGenderDisplay = refMan.systemLoader().uiTextHash["switch_female"] as string;
			else
				addedGenderDisplay = refMan.systemLoader().uiTextHash["switch_male"] as string;
		}
		addedGenderTime = Time.time;
		if (currExtraScene != view.scene) {
			destroyExtraScenes();
			currExtraScene = view.scene;
			if (currExtraScene != string.Empty)
				loadExtraSceneCustom(currExtraScene, view);
			else
				refMan.quickviewLoader().executeCustomView(view);
		} else
			refMan.quickviewLoader().executeCustomView(view);
		showLogo = true;
	}

	// the saved view whose gender was switched to
	public virtual void loadCustomView() {
		if (genderSwitchView != null) {
			CustomView view = genderSwitchView;
			genderSwitchView = null;
			runCustomView(view);
		}
	}

	public virtual void ConvertAndRunCustomView(ViewLibraryEntry entry) {
		CustomView view = new CustomView(entry.name, entry.timeline, string.Empty, entry.gender, string.Empty, string.Empty, false, string.Empty);
		view.scene = entry.scene;
		otherAppsFlag = false;
		notecardFlag = false;
		runCustomView(view);
	}

	// a state of the history: its scene, its timeline, and the structure it went to ("" for none)
	public virtual void ReloadSceneFromPreviousView(string scene, string timeline, string id) {
		CustomView view = new CustomView(string.Empty, timeline, string.Empty, refMan.genderManager().getGender(), string.Empty, string.Empty, false, string.Empty);
		view.scene = scene;
		if (currExtraScene != scene) {
			destroyExtraScenes();
			currExtraScene = scene;
			if (currExtraScene != string.Empty) {
				if (id != string.Empty) {
					loadingExtraSceneGoTo = id;
					loadExtraSceneCustom(currExtraScene, view);
					loadingExtraSceneCustom = false;
				} else
					loadExtraSceneCustom(currExtraScene, view);
				return;
			}
		}
		if (id != string.Empty) {
			refMan.selectionFunctions().deselectAll("placeholder");
			refMan.selectionFunctions().selectObjectByID(id);
			refMan.visibilityFunctions().hideAllSystems();
			refMan.visibilityFunctions().showObjectByID(id);
			refMan.visibilityFunctions().zoomObjectByID(id);
		} else
			refMan.quickviewLoader().executeCustomView(view);
	}

	// the buttons of the bars (UIBarManager), doing what the menu's own buttons do
	public virtual void genderButton() {
		inTabSwitch = true;
		if (refMan.genderManager().getGender() == "male")
			refMan.genderManager().switchToFemaleViews();
		else
			refMan.genderManager().switchToMaleViews();
	}

	public virtual void refreshButton() {
		if (isQuizModeActive && hasQuizBeenChosen) {
			guiFunctionsReference.resetAll("unity");
			toolsFlag = false;
			return;
		}
		QuickviewObject currView = refMan.quickviewLoader().getCurrentView();
		string neededScene = currView.scene;
		if (currExtraScene != neededScene) {
			destroyExtraScenes();
			currExtraScene = neededScene;
			if (currExtraScene != string.Empty)
				loadExtraScene(currExtraScene, currView);
			else
				refMan.quickviewLoader().reloadCurrentView();
		} else
			refMan.quickviewLoader().reloadCurrentView();
		toolsFlag = false;
	}

	// drawing on the screen: the body stops turning; leaving it is what the "Leaving Create Notecard" alert's Ok does
	public virtual void drawButton() {
		if (!drawFlag) {
			drawFlag = true;
			toggleButtons(string.Empty);
			toggleAutoRotate(false);
			PlayerPrefs.SetInt("_rotationStopped", 1);
			refMan.telestrater().setActive(drawFlag);
			refMan.main_VB().setJoystickEnabled(false);
			refMan.main_VB().setWheelEnabled(false);
			quickviewsFlag = false;
			refMan.telestrater().useMarker();
		} else
			AlertButtonClicked("Ok");
	}

	// the notes of draw mode: text boxes put on the screen with a double tap
	public virtual void notesButton() {
		textboxesVisible = !textboxesVisible;
		drawFlag = textboxesVisible;
		toggleAutoRotate(!textboxesVisible);
		PlayerPrefs.SetInt("_rotationStopped", textboxesVisible ? 1 : 0);
		refMan.main_VB().setJoystickEnabled(!textboxesVisible);
		refMan.main_VB().setWheelEnabled(!textboxesVisible);
		quickviewsFlag = !textboxesVisible;
		if (!textboxesVisible)
			textboxMgr.DestroyTextboxes();
	}

	// an e-mail with a screenshot of the body and the link that opens the same view
	public virtual void EmailButton() {
		screenshotFlag = false;
		emailScreenshot = true;
		StartCoroutine(new EmailScreenshotRoutine(true, this).GetEnumerator());
	}

	// a screenshot saved to the photos; false while the last one is still being taken
	public virtual bool SaveToPhotosButton() {
		if (tookScreenshot)
			return false;
		screenshotFlag = false;
		string rightNow = System.DateTime.Now.ToString().Replace("/", "-").Replace(":", ".");
		PlayerPrefs.SetString("_saveScreenString", "Screen Shot " + rightNow);
		StartCoroutine(new SaveScreenshotRoutine(this).GetEnumerator());
		return true;
	}

	// the search (the bar's search button, or the device's search key): a field over a column of results on the right,
	// between the bars (touchingSearchResults); the term is typed on the keyboard, searched for once it closes
	public virtual void searchButton(bool open) {
		toggleButtons(string.Empty);
		showSearch = open;
		searchFlag = open;
		kbIsSearching = false;
		openedKeyboard = false;
		showSearchResults = false;
		showSearchAZIndex = false;
		stringTooSmall = false;
	}

	public virtual void searchCheck() {
		if (Input.GetKeyDown(KeyCode.F2) && !isQuizModeActive && !refMan.quizManager().isQuizInProgress())
			searchButton(true);
		if (showSearch)
			searchDisplay();
		if (openedKeyboard && !TouchScreenKeyboard.visible)
			keyboardRemovalCheck();
		if (refMan.searchFunctions().isSearching())
			searchingTextDisplay();
		else if (showSearchResults || showSearchAZIndex) {
			UnityScript.Lang.Array results = refMan.searchFunctions().getLatestResults();
			if (results == null || results.length == 0)
				noResultsDisplay();
			else
				showSearchResultsDisplay();
		}
		if (stringTooSmall)
			searchTooSmallDisplay();
	}

	protected virtual Rect searchColumn() {
		return new Rect(Screen.width - searchResultsWidth, topBarHeight, searchResultsWidth, Screen.height - topBarHeight - bottomBarHeight);
	}

	// the field (tapped, the keyboard opens on it again) and the A–Z index button
	public virtual void searchDisplay() {
		Rect column = searchColumn();
		if (searchFlag && !kbIsSearching && !openedKeyboard) {
			keyboard = TouchScreenKeyboard.Open(searchString, TouchScreenKeyboardType.Default, false, false, false, false, "Search");
			kbIsSearching = true;
		}
		if (GUI.Button(new Rect(column.x, column.y, column.width - 60 * getRetinaFactor(), 40 * getRetinaFactor()), searchString, "searchField"))
			searchFlag = true;
		if (GUI.Button(new Rect(column.xMax - 60 * getRetinaFactor(), column.y, 60 * getRetinaFactor(), 40 * getRetinaFactor()), "A-Z", "searchIndexButton")) {
			showSearchResults = false;
			stringTooSmall = false;
			showSearchAZIndex = true;
			searchLetter = string.Empty;
			searchScrollPosition = Vector2.zero;
			refMan.searchFunctions().returnAlphabeticalIndex();
		}
	}

	// the keyboard has closed: the term is searched for, unless no word of it is as long as the search takes (3 letters)
	public virtual void keyboardRemovalCheck() {
		openedKeyboard = false;
		searchFlag = false;
		if (keyboard == null || keyboard.wasCanceled)
			return;
		searchString = keyboard.text;
		stringTooSmall = true;
		foreach (string word in searchString.Split(' '))
			if (word.Length >= 3)
				stringTooSmall = false;
		showSearchAZIndex = false;
		showSearchResults = !stringTooSmall;
		searchScrollPosition = Vector2.zero;
		if (!stringTooSmall)
			refMan.searchFunctions().search(searchString);
	}

	protected virtual Rect searchMessageRect() {
		Rect column = searchColumn();
		return new Rect(column.x, column.y + 45 * getRetinaFactor(), column.width, 40 * getRetinaFactor());
	}

	public virtual void searchingTextDisplay() {
		GUI.Box(searchMessageRect(), "Searching...", "searchMessage");
	}

	public virtual void noResultsDisplay() {
		GUI.Box(searchMessageRect(), "No results found for \"" + searchString + "\".", "searchMessage");
	}

	public virtual void searchTooSmallDisplay() {
		GUI.Box(searchMessageRect(), "Please type at least 3 letters.", "searchMessage");
	}

	// the results best first, or the A–Z index with its letters beside it (a letter lists the structures under it);
	// tapping one selects it and goes to it
	public virtual void showSearchResultsDisplay() {
		Rect column = searchColumn();
		float top = column.y + 45 * getRetinaFactor();
		float rowHeight = 40 * getRetinaFactor();
		float letterWidth = 0;
		if (showSearchAZIndex) {
			letterWidth = 25 * getRetinaFactor();
			float letterHeight = (column.yMax - top) / 26;
			for (int i = 0; i < 26; i++) {
				string letter = ((char)('A' + i)).ToString();
				if (GUI.Button(new Rect(column.xMax - letterWidth, top + i * letterHeight, letterWidth, letterHeight), letter, "searchIndexLetter")) {
					searchLetter = letter;
					searchScrollPosition = Vector2.zero;
				}
			}
		}
		List<ResultObject> rows = new List<ResultObject>();
		foreach (ResultObject result in refMan.searchFunctions().getLatestResults())
			if (!showSearchAZIndex || result.origStr.ToUpper().StartsWith(searchLetter))
				rows.Add(result);
		Rect view = new Rect(column.x, top, column.width - letterWidth, column.yMax - top);
		verticalMaxScroll = Mathf.Max(0, rows.Count * rowHeight - view.height);
		searchScrollPosition = GUI.BeginScrollView(view, searchScrollPosition, new Rect(0, 0, view.width, rows.Count * rowHeight));
		for (int i = 0; i < rows.Count; i++)
			if (GUI.Button(new Rect(0, i * rowHeight, view.width, rowHeight), rows[i].origStr, "menuItemSearch"))
				goToSearchResult(rows[i].val);
		GUI.EndScrollView();
	}

	// as the app's go-to does: the structure selected and shown alone, the camera flown to it, the history told
	protected virtual void goToSearchResult(string id) {
		refMan.selectionFunctions().deselectAll("placeholder");
		refMan.selectionFunctions().selectObjectByID(id);
		refMan.visibilityFunctions().hideAllSystems();
		refMan.visibilityFunctions().showObjectByID(id);
		refMan.visibilityFunctions().zoomObjectByID(id);
		StartCoroutine(refMan.historyManager().recordStateFromGoTo(id));
	}
}
