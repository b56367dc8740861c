using UnityEngine;
using UnityScript.Lang;

public partial class guiMenu_iPhone : guiMenu
{
	
	public void  drawTopBar (){
		GUI.skin = vbSkin;
		
		
		GUI.Box(new Rect(0, 0, Screen.width, topBarHeight), "", "topBarBackground");
		
		var logoWidth = Mathf.Min(250 * getRetinaFactor(), Screen.width - 280 * getRetinaFactor());
		
		if (isPopupDisplayed()) {
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1, 2);
		}
		
		
		var colorToggle = new Rect(Screen.width - logoWidth - 50 * getRetinaFactor(), (topBarHeight - 40 * getRetinaFactor()) / 2, 40 * getRetinaFactor(), 40 * getRetinaFactor());
		
		float xScale = 1.0f;
		if (Screen.width / 2 <= 280 * getRetinaFactor() && retinaDisplay) {
			xScale = 0.875f;
		}
		
		if (refMan.selectionFunctions().lastSelectedObject != null && !tookEmailingScreenshot && !screenshotMessage && currExtraScene != "skin" && currExtraScene != "auditory_apparatus" && currExtraScene != "tongue" && currExtraScene != "tongue_surface") {
			if (GUI.Button(new Rect(10 * getRetinaFactor(), (topBarHeight - 34 * getRetinaFactor()) / 2, 68 * getRetinaFactor(), 34 * getRetinaFactor()), refMan.systemLoader().uiTextHash["show"] as string, "topBarButton") || GUI.Button(new Rect(0, 0, 83 * getRetinaFactor(), topBarHeight), "", "noBG")) {
				refMan.guiFunctions().solidSelectedObjects();
				refMan.guiFunctions().showSelectedObjects();
			}
			if (GUI.Button(new Rect(88 * getRetinaFactor(), (topBarHeight - 34 * getRetinaFactor()) / 2, 68 * getRetinaFactor(), 34 * getRetinaFactor()), refMan.systemLoader().uiTextHash["fade"] as string, "topBarButton") || GUI.Button(new Rect(83 * getRetinaFactor(), 0, 78 * getRetinaFactor(), topBarHeight), "", "noBG")) {
				refMan.guiFunctions().showSelectedObjects();
				refMan.guiFunctions().transparentSelectedObjects();
			}
			if (GUI.Button(new Rect(166 * getRetinaFactor(), (topBarHeight - 34 * getRetinaFactor()) / 2, 68 * getRetinaFactor(), 34 * getRetinaFactor()), refMan.systemLoader().uiTextHash["hide"] as string, "topBarButton") || GUI.Button(new Rect(161 * getRetinaFactor(), 0, 78 * getRetinaFactor(), topBarHeight), "", "noBG")) {
				refMan.guiFunctions().hideSelectedObjects();
			}
		} else if (isQuizModeActive || hasQuizBeenChosen || refMan.quizManager().isQuizInProgress()) {
			if (GUI.Button(new Rect(10 * getRetinaFactor(), 0, GUI.skin.GetStyle("topBarText").CalcSize(new GUIContent(refMan.quizManager().quizFullName)).x, topBarHeight), refMan.quizManager().quizFullName, "topBarText")) {
				refMan.guiFunctions().resetAll("unity");
			}
		
		}
		
		if (refMan.selectionFunctions().lastSelectedObject == null) {
			GUI.Box(colorToggle, "", (skinMode != "DARK" ? "colorToggleWB" : "colorToggleBW"));
			if (GUI.Button(new Rect(colorToggle.x - 15 * getRetinaFactor(), colorToggle.y - 15 * getRetinaFactor(), colorToggle.width + 30 * getRetinaFactor(), colorToggle.height + 30 * getRetinaFactor()), "", "noBG")) {
				if (skinMode == "DARK") {
					skinMode = "LIGHT";
					refMan.main_VB().getMainCameraObj().camera.backgroundColor = Color.white;
					vbSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_iphone" + (retinaDisplay == false ? "" : "_retina")) as GUISkin;

				} else {
					skinMode = "DARK";
					refMan.main_VB().getMainCameraObj().camera.backgroundColor = new Color(0, 0, 0, 1);
					vbSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_iphone_dark" + (retinaDisplay == false ? "" : "_retina")) as GUISkin;
				}
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
		if (isPopupDisplayed()) {
			GUI.enabled = true;
			GUI.color = new Color(1, 1, 1, 1);
		}
		
		if (!previewMode) GUI.Box(new Rect(Screen.width - logoWidth - 10 * getRetinaFactor(), (topBarHeight - 32.0f * logoWidth / 194.0f) / 2, logoWidth, 32.0f * logoWidth / 194.0f), "", "productLogo");
	}
	
	
	public void drawBottomBar (){
		
		GUI.skin = vbSkin;
		
		if (isPopupDisplayed()) {
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1, 2);
		}
		
		GUI.Box(new Rect(0, Screen.height - bottomBarHeight, Screen.width, bottomBarHeight), "", "bottomBarBackground");
		
		int buttonCount = 5;
		float buttonWidth = 128 * getRetinaFactor();
		float buttonHeight = 99 * getRetinaFactor();
		
		float slotWidth = standardWidth / buttonCount;
		float x = 0 * slotWidth + (slotWidth - buttonWidth) / 2;
		float barTop = standardHeight - bottomBarHeight;
		
		if ((GUI.Button(new Rect(x + 79 * getRetinaFactor() / 2, barTop + 17 * getRetinaFactor() / 2 + 7 * getRetinaFactor(), 49 * getRetinaFactor(), 83 * getRetinaFactor()), "", "homeBtn") || GUI.Button(new Rect(x, barTop, 128 * getRetinaFactor(), 100 * getRetinaFactor()), "", "noBG"))) {
			if (!drawFlag) {
				toggleButtons("home");
				refMan.main_VB().setShiftDown(false);
				shareLinkVersionFlag = false;
			} else {
				#if UNITY_ANDROID
				if (Application.platform == RuntimePlatform.OSXEditor) {
					showingDrawPopupWarning = true;
				} else {
					EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
				}
				#else
				showingDrawPopupWarning = true;
				#endif
			}
		}
		
		x += slotWidth;
		if ((GUI.Button(new Rect(x + 84 * getRetinaFactor() / 2, barTop + 15 * getRetinaFactor() / 2 + 6 * getRetinaFactor(), 44 * getRetinaFactor(), 85 * getRetinaFactor()), "", "viewsBtn") || GUI.Button(new Rect(x, barTop, 128 * getRetinaFactor(), 100 * getRetinaFactor()), "", "noBG"))) {
			if (!drawFlag) {
				quickviewsFlag = true; 
				toggleButtons("views");
				shareLinkVersionFlag = false;
			} else {
				#if UNITY_ANDROID
				if (Application.platform == RuntimePlatform.OSXEditor) {
					showingDrawPopupWarning = true;
				} else {
					EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
				}
				#else
				showingDrawPopupWarning = true;
				#endif
			}
		}
		
		x += slotWidth;
		
		if ((GUI.Button(new Rect(x + 39 * getRetinaFactor() / 2, barTop + 19 * getRetinaFactor() / 2 + 8 * getRetinaFactor(), 89 * getRetinaFactor(), 81 * getRetinaFactor()), "", "animationsBtn") || GUI.Button(new Rect(x, barTop, 128 * getRetinaFactor(), 100 * getRetinaFactor()), "", "noBG"))) {
			if (!drawFlag) {
				PlayerPrefs.SetInt("_gui_buttonPress_animations", 1);
				shareLinkVersionFlag = false;
			} else {
				#if UNITY_ANDROID
				if (Application.platform == RuntimePlatform.OSXEditor) {
					showingDrawPopupWarning = true;
				} else {
					EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
				}
				#else
				showingDrawPopupWarning = true;
				#endif
			}
			PlayerPrefs.SetInt("_launchAnimationsFromBar", 1);
		}
		x += slotWidth;
		
		if ((GUI.Button(new Rect(x + 78 * getRetinaFactor() / 2, barTop + 17 * getRetinaFactor() / 2 + 7 * getRetinaFactor(), 50 * getRetinaFactor(), 83 * getRetinaFactor()), "", "actionsBtn") || GUI.Button(new Rect(x, barTop, 128 * getRetinaFactor(), 100 * getRetinaFactor()), "", "noBG"))) {
			if (!drawFlag) {
				toggleButtons("tools");
				shareLinkVersionFlag = false;
			} else {
				#if UNITY_ANDROID
				if (Application.platform == RuntimePlatform.OSXEditor) {
					showingDrawPopupWarning = true;
				} else {
					EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
				}
				#else
				showingDrawPopupWarning = true;
				#endif
			}
		}
		
		x += slotWidth;
		
		if ((GUI.Button(new Rect(x + 85 * getRetinaFactor() / 2, barTop + 42 * getRetinaFactor() / 2 + 19 * getRetinaFactor(), 43 * getRetinaFactor(), 58 * getRetinaFactor()), "", "moreBtn") || GUI.Button(new Rect(x, barTop, 128 * getRetinaFactor(), 100 * getRetinaFactor()), "", "noBG"))) {
			if (!drawFlag) {
				toggleButtons("more");
				shareLinkVersionFlag = false;
			} else {
				#if UNITY_ANDROID
				if (Application.platform == RuntimePlatform.OSXEditor) {
					showingDrawPopupWarning = true;
				} else {
					EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
				}
				#else
				showingDrawPopupWarning = true;
				#endif
			}
		}
		
		x += slotWidth;
		
		if (isPopupDisplayed()) {
			GUI.enabled = true;
			GUI.color = new Color(1, 1, 1, 1);
		}
		
		
	}

	
	/*//SEARCH METHODS*/
	public override void searchCheck (){
		
		
		if (Input.GetKeyDown(KeyCode.F2) && !isQuizModeActive && !refMan.quizManager().isQuizInProgress()) {
			Debug.Log("Search pressed.");
			if (keyboard != null && TouchScreenKeyboard.visible || kbWasOpened || refMan.searchFunctions().isSearching() || showSearchResults || noResultsShowing || tooSmallTime < 5) {
				Debug.Log("Stopped searching");
				searchFlag = false;
				kbWasOpened = false;
				noResultsShowing = false;
				tooSmallTime = 5;
				showSearchResults = false;
				calcedSearchHeight = 0;
			} else
			searchFlag = true;
		}
		
		if (searchFlag) searchDisplay();
		
		if (keyboard != null) {
			searchString = keyboard.text;	
		} else if (Application.platform == RuntimePlatform.OSXEditor && searchFlag) {
			searchString = "bar";
			searchFlag = false;
			keyboardRemovalCheck();
		}
		
		if (kbWasOpened && !kbIsScreening && !needScreenshot) keyboardRemovalCheck();
		
	searchResultsRect = new Rect((Screen.width - searchResultsWidth - 1), Screen.height - searchItemHeight * (resultsPerPage + 1) - bottomBarHeight, searchResultsWidth, searchItemHeight * (resultsPerPage + 1));
		searchResultsHeight = searchResultsRect.height;
		
		if (refMan.searchFunctions().isSearching()) searchingTextDisplay();
		
		if (noResultsShowing) noResultsDisplay();
		if (stringTooSmall) {
			tooSmallTime += Time.deltaTime;
			
			if (tooSmallTime < 5) {
				searchTooSmallDisplay();
			} else {
				stringTooSmall = false;
			}
		}
		
		if (showSearchResults && !refMan.searchFunctions().isSearching()) {
			showSearchResultsDisplay();
		}
	}
	
	public float calcSearchHeight (){
		
		if (showSearchAZIndex) {	
			refMan.searchFunctions().returnAlphabeticalIndex();
		}
		
		Array curResults = refMan.searchFunctions().getLatestResults();
		string prevFirstForStr = "";
		var firstForStrInd = -1;
		
		Rect bg;
		
		float totalHeight = 0;
		
		if (curResults != null && curResults.length > 0) {
			bg = new Rect(0, 0, Screen.width, Screen.height);
			totalHeight = 0;
			resultsHeights = new Array();
			for (var i = 0; i < curResults.length; i++) {
				var itemHeight = Mathf.Max(searchItemHeight, GUI.skin.GetStyle("menuItemSearchBlank").CalcHeight(new GUIContent((curResults[i] as ResultObject).origStr), bg.width - 220 * getRetinaFactor()) + (menuItemHeight - (searchItemHeight + 5 * getRetinaFactor())));
				float rowHeight = menuItemHeight + itemHeight - searchItemHeight;
				totalHeight += Mathf.Max(rowHeight, itemHeight);
				resultsHeights[i] = itemHeight;
			}
		}
		
		return totalHeight;
		
	}
	
}
