/*
 * Drives the main menu GUI of a MonoBehaviour in two phases. Start picks retina or standard skins
 * and wheel size for the current language, registers two telestrater off-limit zones and resets
 * search and keyboard state. Update runs each frame in a fixed order: drag and preview viewport
 * handling, purchase and download labels read from PlayerPrefs, pending keyboard results, the Menu
 * and Back keys, parsing of an incoming share-link host string into a CustomView, then per-frame
 * GUI state, touch tracking and the screenshot and notecard save handshake. Much of this state is
 * exchanged with other components through PlayerPrefs keys rather than direct calls. When
 * waitForNextUpdateFlag is set, the key, link and GUI phases are skipped for one frame.
 */
using UnityEngine;
using System;
using System.Text;

public partial class guiMenu : MonoBehaviour, guiInterface {
	
	/// <summary>
	/// Starts the external product asset coroutine first, then loads the asset set for
	/// retinaDisplay; the retina branch doubles the wheel inset from 120 to 240 and sets
	/// retinaString to "_retina" instead of empty.
	/// </summary>
	public virtual void Start () {
		StartCoroutine(refMan.externalAssetFunctions().loadOtherProductsAssets());
	
		if (retinaDisplay){
			vbSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_retina") as GUISkin;
			retinaString = "_retina";
			wheel.guiTexture.texture = Resources.Load("textures/global/retina/light/wheel_retina") as Texture;
	
			// Rect is a struct, so pixelInset is read as a copy, edited and assigned back; editing
			// the copy alone would leave the wheel unchanged.
			Rect pixelInsets = wheel.guiTexture.pixelInset;
			pixelInsets.width = 240;
			wheel.guiTexture.pixelInset = pixelInsets;
			pixelInsets = wheel.guiTexture.pixelInset;
			pixelInsets.height = 240;
			wheel.guiTexture.pixelInset = pixelInsets;
			homeScreenSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_Atlas_Home_Screen_retina") as GUISkin;
		} else {
			vbSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin") as GUISkin;
			retinaString = string.Empty;
			wheel.guiTexture.texture = Resources.Load("textures/global/standard/light/wheel") as Texture;
			Rect pixelInsets = wheel.guiTexture.pixelInset;
			pixelInsets.width = 120;
			wheel.guiTexture.pixelInset = pixelInsets;
			pixelInsets = wheel.guiTexture.pixelInset;
			pixelInsets.height = 120;
			wheel.guiTexture.pixelInset = pixelInsets;
			homeScreenSkin = Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_Atlas_Home_Screen") as GUISkin;
		}
		
		// Zones are registered under these names here; Update later refreshes them under the same
		// names as the rects move.
		refMan.telestrater().addOffLimitZone("drawBubble", new Rect(drawRect.x, drawRect.y, drawRect.width, drawRect.height) );
		refMan.telestrater().addOffLimitZone("bottomBar", new Rect(bottomBarRect.x, bottomBarRect.y, bottomBarRect.width, bottomBarRect.height) );
		
		// the background colour chosen on the bars is kept from the last run
		if(PlayerPrefs.GetInt("switchBackground") == 1)
			backgroundButton();
		
		// Runs after the optional backgroundButton call, so the telestrater gets whatever skinMode
		// holds after that switch.
		refMan.telestrater().setColorMode(skinMode);
		
		searchString = string.Empty;
		viewNameString = string.Empty;
		tempString = searchString;
		kbVisible = false;
		openedKeyboard = false;
		toggleHeader(true);
		
		searchResultsAddWidth = 0;
		searchResultsSelectWidth = 0;
		searchResultsGoToWidth = 0;
		// With both extra widths zero this is 315 times the retina factor, for example 630 when
		// the factor is 2.
		searchResultsWidth = getRetinaFactor() * 315 + searchResultsSelectWidth + searchResultsGoToWidth;
		
		calculatedTextWidth = false;
		
		Debug.Log("Retina?: " + getRetinaDisplay());
	}
	
	/// <summary>
	/// Update order matters: viewport and purchase state come first, the one-frame skip follows,
	/// and link and GUI handling only run after it.
	/// </summary>
	public virtual void Update () {
		bool showKeyboard = true;
		
		openShareWindow();
		
		// one finger on a note of draw mode moves it
		if(Input.touchCount == 1) {
			// Touch positions have a bottom-left origin; flipping y gives GUI coordinates, so y
			// 100 on a 1024-high screen becomes 924.
			Touch finger = Input.GetTouch(0);
			Vector2 fingerPos = new Vector2(finger.position.x, Screen.height - finger.position.y);
			// Only Began, Moved and Ended reach the drag methods; Stationary and Canceled touches
			// call none of them.
			if(finger.phase == TouchPhase.Began) beginDrag(fingerPos);
			else if(finger.phase == TouchPhase.Moved) moveDrag(fingerPos);
			else if(finger.phase == TouchPhase.Ended) endDrag(fingerPos);
		}
		
		// Keeps a 46-unit strip clear at the top. In portrait with factor 1 and height 1024, y =
		// (1024-46-10-801)/1024 ≈ 0.163 and height = 811/1024 ≈ 0.792, so the viewport top sits 46
		// pixels below the screen top.
		if (previewMode){
			if (Screen.height > Screen.width)
				refMan.main_VB().getMainCameraObj().camera.rect = new Rect(0, (Screen.height-(46*getRetinaFactor())-(10*getRetinaFactor())-(801*getRetinaFactor()))/(float)Screen.height, 1, (10*getRetinaFactor()+(801*getRetinaFactor()))/(float)Screen.height);
			else
				refMan.main_VB().getMainCameraObj().camera.rect = new Rect(0, (Screen.height-(46*getRetinaFactor())-(9*getRetinaFactor())-(564*getRetinaFactor()))/(float)Screen.height, 1, (9*getRetinaFactor()+(564*getRetinaFactor()))/(float)Screen.height);
		}
		
		// A full-body purchase recorded in PlayerPrefs marks slot 0 as purchased and persists
		// "_vb_purchased"; the !purchased check keeps this a one-time promotion.
		if (freemium) {
			if (!purchased && PlayerPrefs.GetInt("_fullBodyPurchased") >= 1) {
				purchased = true;
				purchasedFlags[0] = true;
				PlayerPrefs.SetInt("_vb_purchased", 1);
			}
			
			// openPreview is called on every frame while the "openPreview" key stays at 1.
			if(PlayerPrefs.GetInt("openPreview") == 1)
				openPreview();
		}
		
		if (keyboard != null)
		{
			// Caps the view name only while renaming a view: the keyboard must be visible, no
			// textbox is in use and search is closed. With a maximum of 20, a 25-character entry
			// is cut to its first 20.
			if(TouchScreenKeyboard.visible && !textboxMgr.InteractingWithTextbox() && keyboard.text.Length > maxViewNameLength && !showSearch) {
				keyboard.text = keyboard.text.Substring(0, maxViewNameLength);
			}
			viewNameString = keyboard.text;
		}
		
		// showKeyboard is always true, so these tests ask whether the keyboard is visible. Each
		// kbIs flag is a pending request that becomes active once the keyboard shows; on the OSX
		// editor a screenshot request proceeds without one. At most one branch runs per frame.
		if(TouchScreenKeyboard.visible == showKeyboard && kbIsSearching) {
			openedKeyboard = true;
			kbIsSearching = false;
		} else if((TouchScreenKeyboard.visible == showKeyboard || Application.platform == RuntimePlatform.OSXEditor) && kbIsScreening) {
			needScreenshot = true;
			waitScreenshot = true;
			kbIsScreening = false;
		} else if(TouchScreenKeyboard.visible == showKeyboard && kbIsRenaming) {
			needRename = true;
			kbIsRenaming = false;
		} else if(screenshotKeyboard) {
			// On done, the name is kept and a three-frame countdown starts; the screenshot section
			// below consumes it.
			if(keyboard.wasCanceled) {
				tookScreenshot = false;
				screenshotKeyboard = false;
			} else if(keyboard.done) {
				screenshotName = keyboard.text;
				acceptedScreenshotName = true;
				waitUntilNextUpdateForScreenshot = 3;
				screenshotKeyboard = false;
			}
		} else if(editNotecardTitle) {
			if(keyboard.wasCanceled) {
				editNotecardTitle = false;
			} else if(keyboard.done) {
				editNotecardTitle = false;
				// The new title is applied only on done; cancel just leaves edit mode.
				refMan.notecardSaver().renameNotecard(editNotecardIndex, keyboard.text);
			}
		}
		
		// An empty entry falls back to previousNameString, so a view is never renamed to empty.
		// The list is then re-sorted by the current sortBy, and renameScreensTarget returns to -1
		// whether the rename is done or canceled.
		if (needRename) {
			if(keyboard.wasCanceled) {
				needRename = false;
				renameScreensTarget = -1;
			} else if(keyboard.done) {
				if(viewNameString != string.Empty) {
					viewSaverReference.renameView(renameScreensTarget, viewNameString);
				} else {
					viewSaverReference.renameView(renameScreensTarget, previousNameString);
				}
				
				
				if(viewSaverReference.sortBy == "alpha")
					viewSaverReference.alphaSort();
				else
					viewSaverReference.timeSort();
				
				needRename = false;
				renameScreensTarget = -1;
			}
		}
		
		// Section arrays are rebuilt only when purchased changes. Unpurchased freemium puts
		// skeletal first, otherwise regional leads, and both arrays keep the same order.
		if(lastPurchased != purchased) {
			if(freemium && !purchased) {
				quickviewsSections = new string[] {"skeletal", "regional", "nervous", "senses", "muscular", "circulatory", "respiratory", "digestive", "urinary", "reproductive", "endocrine", "lymphatic"};
				systemsSections = new string[] {"Skeletal", "Regional", "Nervous", "Senses", "Muscular", "Circulatory", "Respiratory", "Digestive", "Urinary", "Reproductive", "Endocrine", "Lymphatic"};
			} else {
				quickviewsSections = new string[] {"regional", "nervous", "senses", "skeletal", "muscular", "circulatory", "respiratory", "digestive", "urinary", "reproductive", "endocrine", "lymphatic"};
				systemsSections = new string[] {"Regional", "Nervous", "Senses", "Skeletal", "Muscular", "Circulatory", "Respiratory", "Digestive", "Urinary", "Reproductive", "Endocrine", "Lymphatic"};
			}
			
			lastPurchased = purchased;
		}
		
		// Checked every frame, so the joystick and wheel are switched off again if anything
		// re-enables them during preview.
		if(previewMode && refMan.main_VB().getJoystickEnabled())
		{
			refMan.main_VB().setJoystickEnabled(false);
			refMan.main_VB().setWheelEnabled(false);
		}
		
		int iii;
		// Per product slot, flags are only ever set here, never cleared. Freemium reads currency
		// keys from index 0, otherwise from index 1 upward.
		for(iii=0; iii<purchasedStrings.Length; iii++) {
			if(PlayerPrefs.GetInt(purchasedStrings[iii]) >= 1 && !purchasedFlags[iii])
				purchasedFlags[iii] = true;
			
			if(freemium)
				currencyStrings[iii] = PlayerPrefs.GetString("_currencyString" + iii);
			else
				currencyStrings[iii] = PlayerPrefs.GetString("_currencyString" + (iii+1) );
			
			// An empty price string falls back to "BUY" before the status overrides below.
			if(currencyStrings[iii] == string.Empty)
				currencyStrings[iii] = "BUY";
			
			// Precedence: purchasing state 3 or negative progress shows DOWNLOAD, any other
			// nonzero purchasing state shows DOWNLOADING, then PURCHASED, then a download in
			// progress strictly between 0 and 1. A purchased slot at progress 0.5 therefore shows
			// PURCHASED. Progress is read after the label, so the label uses the previous frame's
			// value.
			if(PlayerPrefs.GetInt(purchasingStrings[iii]) == 3 || downloadProgress[iii] < 0)
				currencyStrings[iii] = "DOWNLOAD";
			else if(PlayerPrefs.GetInt(purchasingStrings[iii]) >= 1)
				currencyStrings[iii] = "DOWNLOADING";
			else if(purchasedFlags[iii])
				currencyStrings[iii] = "PURCHASED";
			else if(downloadProgress[iii] > 0 && downloadProgress[iii] < 1)
				currencyStrings[iii] = "DOWNLOADING";
				
			downloadIDs[iii] = PlayerPrefs.GetString("_downloadID" + iii);
			downloadProgress[iii] = PlayerPrefs.GetFloat("_downloadProgress" + iii);
		}
		
		// Panels closed by Back set this, so the keys, link handling and GUI logic below are
		// skipped for exactly one frame.
		if(waitForNextUpdateFlag) {
			waitForNextUpdateFlag = false;
			return;
		}
		
		// Menu toggles the controls and header together; hiding them also locks selection, and
		// both paths record the activity time.
		if(Input.GetKeyDown(KeyCode.Menu))
		{
			Debug.Log("Menu pressed.");
			if(!refMan.main_VB().getMenuVisible())
			{
				Debug.Log("showing the controls");
				refMan.main_VB().setMenuVisible(true);
				toggleControls(true);
				toggleHeader(true);
				refMan.main_VB().setLastActivityTime(Time.time);
			}
			else
			{
				Debug.Log("hiding the controls");
				toggleControls(false);
				toggleHeader(false);
				refMan.main_VB().setMenuVisible(false);
				refMan.main_VB().setSelectionLock(true);
				refMan.main_VB().setLastActivityTime(Time.time);
			}
		} else if(Input.GetKeyDown(KeyCode.Escape)) {
			Debug.Log("Back pressed.");
						
			// A registered backFunction takes priority over every other Back behaviour.
			if(backFunction != null) {
				backFunction();
			} else if(!isFullScreenGUIShowing()) {
				EtceteraAndroid.showAlert("Close App?", "Do you want to close Human Anatomy Atlas?", "Close", "Cancel");
				
				if(!homeFlag)
					selectionFunctionsReference.deselectAll(string.Empty);
			} else {
				// These are separate ifs, so one Back press can close several open panels at once.
				if(definitionFlag) {
					Debug.Log("***** BACK *****");
					definitionFlag = false;
					waitForNextUpdateFlag = true;
					toggleControls(true);
					// Assets are unloaded and a collection forced each time a panel closes.
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				} 
				if(addSystemsFlag || selectSystemsFlag)
					toggleButtons(string.Empty);
				if(toolsFlag) {
					toolsFlag = false;
					waitForNextUpdateFlag = true;
					toggleControls(true);
					toggleHeader(true);
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
	
				selectionFunctionsReference.deselectAll(string.Empty);
				
				// Back inside help first clears the active tab; only a second press closes help.
				if(helpFlag) {
					if(activeHelpTab != string.Empty) {
						activeHelpTab = string.Empty;
					} else {
						helpFlag = false;
						waitForNextUpdateFlag = true;
						toggleControls(true);
						toggleHeader(true);
						Resources.UnloadUnusedAssets();
						System.GC.Collect();
					}
				}
				
				// Search closes only once no search is running, and unlike the other panels it
				// does not skip the next frame.
				if(showSearchResults && !refMan.searchFunctions().isSearching())
				{
					Debug.Log("searchFlag = " + searchFlag);
					searchFlag = false;
					waitForNextUpdateFlag = false;
					Debug.Log("Done with search!  searchFlag = " + searchFlag);
					showSearchResults = false;
					showSearch = false;
					toggleControls(true);
					toggleHeader(true);
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
			}
		}
		
		
		// Pressing M loads a fixed link host string, which then goes through the same processing
		// as a launched URL.
		if(Input.GetKeyDown("m")) {
			hostString = "0CXj5rP2W316u1W188uQW125P14W125P8W268148L@S021L@R514L@S530L@R52h@R495L@S517L@R524L@S518L@R51h@R518L@R510L@S523L@R520L@R506L@R508L@R50h@R516L@d276L@aw6L@aw8L@a615L@a620L@a6sL@a625LR6mLR631LR6rLR6oLR650LR649LR634LR817LR643LR645LR63hR651LR65hR641LR639LR638LR633LR630LR640LR635LR628NR653";
			hostString = "0CXj5rP2W316u1W188uQW125P14W125P8W999773L@S021L@R514L@S530L@R52h@R495L@S517L@R524L@S518L@R51h@R518L@R510L@S523L@R520L@R506L@R508L@R50h@R516L@d276L@aw6L@aw8L@a610L@a615L@a6sL@a625LR6mLR631LR6rLR6oLR650LR649LR634LR817LR643LR645LR63hR651LR65hR641LR639LR638LR633LR630LR640LR635LR628";
		}
		
		// When no link is pending, the host of the URL the app was launched with is used.
		if(hostString == null || hostString == string.Empty)
			hostString = CustomUrlSchemeAndroid.GetLaunchedUrlHost();
		
		// Links wait until the timeline is initialized. When loadContent is -1 the female views
		// are ensured and the home screen left, but hostString is kept, so the link is parsed on a
		// later frame after loadContent is re-read as 0.
		if(refMan.timelineManager().initialized && hostString != null && hostString != string.Empty) {	
			if(loadContent == -1) {
				if(refMan.genderManager().getGender() == "female") {
					leaveHomeScreen();
				} else {
					refMan.genderManager().switchToFemaleViews();
					leaveHomeScreen();
				}
				
				PlayerPrefs.SetInt("_load_content", 0);
			} else if(displayInAppPurchaseFlag) {
				// An open in-app purchase panel is closed first; the link stays pending.
				toggleInAppPurchase(false);
			} else {
				if(refMan.timelineManager().initialized && contentLoaded) {
					leaveHomeScreen();

					// hostString is cleared before parsing, so each link is handled once even if
					// decoding yields nothing.
					string copyHostString = hostString;
					hostString = string.Empty;
					string previousView = string.Empty;
					
					// Pull out the version encoding to see if this is a legacy link
					string versionEncoding = copyHostString.Substring(0, 1);
					string shouldLoad = string.Empty;
					
					// A version other than the current one only raises the warning flags; parsing
					// goes on.
					if(versionEncoding != TimelineLinkFunctions.getCurrentVersion()) {
						Debug.Log("DISPLAY VERSION WARNING!");
						shareLinkVersionFlag = true;
						shareLinkOlder = TimelineLinkFunctions.olderVersion(versionEncoding);
					} else {
						Debug.Log("DISPLAY NO WARNING!");
					}
					
					copyHostString = copyHostString.Substring(1, copyHostString.Length-1);
					
					shouldLoad = TimelineLinkFunctions.decodeCurrentScene(copyHostString.Substring(0, 1));
					
					Debug.Log("SHOULD LOAD: " + shouldLoad);
					
					shareLinkFrenchSenseFlag = false;
					shareLinkFreemiumSenseFlag = false;
					
						
					copyHostString = copyHostString.Substring(1, copyHostString.Length-1);
					
					previousView = TimelineLinkFunctions.decode(copyHostString);
					
					// An empty decoded view changes nothing beyond leaving the home screen.
					if(previousView != string.Empty) {
						// The decoded view's first character selects gender: "Y" means male and
						// anything else female. It is stripped before the view is used.
						string nextGender = previousView.Substring(0, 1);
						
						if(nextGender == "Y")
							nextGender = "male";
						else
							nextGender = "female";
						
						previousView = previousView.Substring(1, previousView.Length-1);
						
						// Gender changes only on mismatch, with the display text taken from
						// uiTextHash; addedGenderTime resets either way.
						if(nextGender != refMan.genderManager().getGender()) {
							refMan.genderManager().setGender(nextGender);
							
							genderChanged = true;
							
							if(refMan.genderManager().getGender() == "female")
								addedGenderDisplay = refMan.systemLoader().uiTextHash["switch_female"] as string;
							else
								addedGenderDisplay = refMan.systemLoader().uiTextHash["switch_male"] as string;
						}
						
						addedGenderTime = Time.time;
						
						// Unpurchased freemium appends a fixed set of disableRender steps to the
						// linked view.
						if(freemium && !purchased)
							previousView = previousView + "{0||disableRender|~000001}{0||disableRender|~001245}{0||disableRender|~001589}{0||disableRender|~001540}{0||disableRender|~001583}{0||disableRender|~1000276}{0||disableRender|~001599}{0||disableRender|~001415}{0||disableRender|~001363}{0||disableRender|~001547}";
						
						// Before the view runs, any quiz is ended and notecards, draw mode,
						// textboxes and rotation lock are reset.
						animationsFlag = false;
						
						if(isQuizModeActive) {
							leaveQuizMenuMode();
							refMan.quizManager().endQuiz();
							reposition(true);
						}
						
						notecardFlag = false;
				
						toggleButtons(string.Empty);
						showingDrawPopupWarning = false;
						drawFlag = false;
						
						toggleAutoRotate(true);
						
						textboxesVisible = false;
						textboxMgr.DestroyTextboxes();
				
						
						PlayerPrefs.SetInt("_rotationStopped", 0);
						// Passes the false just assigned to drawFlag, so drawing is switched off.
						refMan.telestrater().setActive(drawFlag);	
						
						refMan.main_VB().setJoystickEnabled(true);
						refMan.main_VB().setWheelEnabled(true);
						
						quickviewsFlag = true;
						
						if(ppOrientation >= 2 || testLandscape) {
							if(refMan.systemLoader().currentLanguage != "en")
								landscapeOffset = 0;
							else
								landscapeOffset = 0;
						} else {
							landscapeOffset = 0;
						}
						
						refMan.telestrater().useMarker();
						
						// Unpurchased freemium links that name a scene get a fixed skeletal custom
						// view instead, and that scene is not loaded.
						if(freemium && !purchased && shouldLoad != string.Empty) {
							shareLinkVersionFlag = true;
							shareLinkFreemiumSenseFlag = true;
							
							refMan.quickviewLoader().executeCustomView(new CustomView(string.Empty, "{0|1|cameraMove|0.01833415|0.1741199|-0.06921389|0|0|50.0598}{0||disableRender|Skeletal System#dummy~000755}{0||disableRender|~000001}{0||disableRender|~001245}{0||disableRender|~001589}{0||disableRender|~001540}{0||disableRender|~001583}{0||disableRender|~1000276}{0||disableRender|~001599}{0||disableRender|~001415}{0||disableRender|~001363}{0||disableRender|~001547}", string.Empty, nextGender, string.Empty, string.Empty, false, string.Empty));
						} else {
							if(freemium && !purchased)
								shareLinkVersionFlag = true;
							
							CustomView nextView = new CustomView(string.Empty, previousView, string.Empty, nextGender, string.Empty, string.Empty, false, string.Empty);
							
							// A different scene destroys the extra scenes and records the new code
							// on the view. A non-empty code loads that scene together with the
							// view; otherwise, or with an unchanged scene, the view runs directly.
							if(currExtraScene != shouldLoad) {
								Debug.Log("about to call destroy extra scenes..");
								destroyExtraScenes();
								currExtraScene = shouldLoad;

								nextView.scene = currExtraScene;
							
								if(currExtraScene != string.Empty)
									loadExtraSceneCustom(currExtraScene, nextView);
								else
									refMan.quickviewLoader().executeCustomView(nextView);
							} else {
								refMan.quickviewLoader().executeCustomView(nextView);
							}
						}
					}
				}	
			}
		}
	
		// Runs every frame, whether or not a link was handled.
		attachExtraScene();
		
		
		// End of Link Processing
		
		// Begin GUI Code
		
		if(retinaDisplay)
			texFolder = "retina";
		else
			texFolder = "standard";
		
		if(hasQuizBeenChosen || refMan.quizManager().isQuizInProgress())			
			tabOffset = 0;
		else if(isQuizModeActive || Screen.height > Screen.width)	
			tabOffset = 0;
		else
			tabOffset = 0;
		
		if(skinMode == "DARK")
			bgString = "_dark";
		else
			bgString = string.Empty;
		
		// Read after link handling, so the link logic above sees the previous frame's loadContent
		// and orientation.
		loadContent = PlayerPrefs.GetInt("_load_content");
		
		ppOrientation = PlayerPrefs.GetInt("Orientation");
		
		// One-shot flag: cleared before loadCustomView so the view loads only once.
		if(customViewsGenderSwitch) {
			customViewsGenderSwitch = false;
			loadCustomView();
		}
		
		// The logo hides for regional or custom selections, for any selection while quickviews
		// overflow, and for muscular in quiz mode.
		if(refMan.quickviewLoader().quickviewsSelection == "regional" || refMan.quickviewLoader().quickviewsSelection == "custom") {
			showLogo = false;
		} else if(overflowQuickviews && refMan.quickviewLoader().quickviewsSelection != string.Empty) {
			showLogo = false;
		} else if(isQuizModeActive && refMan.quickviewLoader().quickviewsSelection == "muscular") {
			showLogo = false;
		} else {
			if(!showLogo)
				showLogo = true;
		}
		
		if(refMan.timelineManager().initialized) {
			establishGUITextures();
			showTopBar = true;
			
			refMan.telestrater().updateOffLimitZone("drawBubble", drawRect);
			refMan.telestrater().updateOffLimitZone("bottomBar", new Rect(0, Screen.height-bottomBarHeight, Screen.width, bottomBarHeight) );
			
			// While a quickview selection is open, tool panels close and the camera and light
			// masks drop to 0. The != 0 check stops later frames from overwriting the saved mask
			// with 0; an empty selection restores it.
			if(refMan.quickviewLoader().quickviewsSelection != string.Empty) {
				toolsFlag = false;
				definitionFlag = false;
				searchFlag = false;
				screenshotFlag = false;
				drawFlag = false;
				
				textboxesVisible = false;
				textboxMgr.DestroyTextboxes();				
				
				if(refMan.main_VB().getMainCameraObj().camera.cullingMask != 0)
				{
					lastCullingMask = refMan.main_VB().getMainCameraObj().camera.cullingMask;
					refMan.main_VB().getMainCameraObj().camera.cullingMask = 0;
					refMan.main_VB().getMainLightObj().light.cullingMask = 0;
				}
			} else if(lastCullingMask != -1) {
				if(refMan.main_VB().getMainCameraObj().camera.cullingMask != lastCullingMask) {
					refMan.main_VB().getMainCameraObj().camera.cullingMask = lastCullingMask;
					refMan.main_VB().getMainLightObj().light.cullingMask = lastCullingMask;
				}
			}
			
			// Any touch or click outside the results hides search, unless the press began on the
			// results, which touchStartedOnSearch tracks at the end of Update.
			if(showSearchResults) {
				if(!touchingSearchResults() && !touchStartedOnSearch) {	
					if(Input.touchCount > 0 || Input.GetMouseButton(0)) {
						showSearchResults = false;
						Debug.Log("SS = FALSE 1");
						showSearch = false;
					}
				}
			} else {
				// With too short a query, a tap outside dismisses search, while a tap on the
				// results reopens search mode with the keyboard closed.
				if(stringTooSmall) {
					if(!touchingSearchResults() && (Input.touchCount > 0 || Input.GetMouseButton(0))) {
						stringTooSmall = false;	
						Debug.Log("SS = FALSE 2");
						showSearch = false;
					} else if(Input.touchCount > 0 || Input.GetMouseButton(0)) {
						searchFlag = true;
						showSearchAZIndex = false;
						toggleButtons(string.Empty);
	
						openedKeyboard = false;
						showSearch = true;
					}
				}
			}

			
			// Determine if the user has touched the GUI..
			if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began) {
				float yPos = Input.GetTouch(0).position.y;
				
				// Both orientation branches test the same bands: a new touch at or below the
				// bottom bar or within the top bar marks GUI input. With height 1024 and a top bar
				// of 46, y 1000 ≥ 978 counts.
				if((ppOrientation < 2 && 
				    (yPos <= bottomBarHeight || yPos >= Screen.height - topBarHeight) ||
					
				   (ppOrientation >= 2 &&
					(yPos <= bottomBarHeight || yPos >= (Screen.height-topBarHeight))) ) )
					touchingGUI = true;
				// a touch on the quiz panel is on the GUI too: it must not deselect the answer
				if(refMan.quizManager().isQuizInProgress() && quizPanelRect.Contains(new Vector2(Input.GetTouch(0).position.x, Screen.height - yPos)))
					touchingGUI = true;
			
				// The start point is kept so later frames can flag movement beyond 10 times the
				// retina factor, such as 20 pixels at factor 2; movedInputFlag clears once no
				// input remains.
				touchPos = Input.GetTouch(0).position;
			} else {
				if(Input.GetMouseButtonDown(0)) {
					touchPos = Input.mousePosition;
				} else if(Input.GetMouseButton(0) || Input.touchCount == 1) {
					Vector2 singleTouchPos = new Vector2(0, 0);
					
					if(Input.GetMouseButton(0))
						singleTouchPos = Input.mousePosition;
					else
						singleTouchPos = Input.GetTouch(0).position;
					
					if(Vector2.Distance(touchPos, singleTouchPos) > (10 * getRetinaFactor()))
						movedInputFlag = true;
				} else {
					movedInputFlag = false;
				}
			}
			
			if(refMan.timelineManager().onRails)
				autoCameraLabel = "Auto Off";
			else
				autoCameraLabel = "Auto On";
			
			// touchingGUI stays true through the mouse-up frame and clears on the first frame with
			// no touches and no release.
			if(touchingGUI || Input.GetMouseButtonUp(0) ) {
				if(Input.touchCount == 0 && !Input.GetMouseButtonUp(0))
					touchingGUI = false;
			}
			
			// A second update under the same names; the bottomBarRect value replaces the
			// full-width rect set above.
			refMan.telestrater().updateOffLimitZone("drawBubble", new Rect(drawRect.x, drawRect.y, drawRect.width, drawRect.height) );
			refMan.telestrater().updateOffLimitZone("bottomBar", new Rect(bottomBarRect.x, bottomBarRect.y, bottomBarRect.width, bottomBarRect.height) );

			// Save results come back through PlayerPrefs. Once "_saveScreenshotFinished" is 1 a
			// message shows, and a non-empty "_saveScreenString" means a photo save, otherwise a
			// notecard named in "_saveScreenString2".
			if(tookScreenshot) {
				// In French only the finished flag is checked and the photo message is always
				// shown; the named-save path below is not reached.
				if(refMan.systemLoader().currentLanguage == "fr")
				{
					if(PlayerPrefs.GetInt("_saveScreenshotFinished") == 1)
					{
						screenshotMessage = true;
						screenshotMessageTime = Time.time;
						tookScreenshot = false;
						screenshotString = refMan.systemLoader().uiTextHash["screenshot_saved_to_photos"] as string;
						PlayerPrefs.SetInt("_saveScreenshotFinished", 0);
					}
				} else {
					if(PlayerPrefs.GetInt("_saveScreenshotFinished") == 1)
					{
						screenshotMessage = true;
						screenshotMessageTime = Time.time;
						
						if(PlayerPrefs.GetString("_saveScreenString") != string.Empty)
						{
							screenshotMessage = true;
							screenshotMessageTime = Time.time;
							screenshotString = refMan.systemLoader().uiTextHash["screenshot_saved_to_photos"] as string;
							PlayerPrefs.SetString("_saveScreenString", string.Empty);
						} else {
							screenshotMessage = true;
							screenshotMessageTime = Time.time;
							screenshotString = PlayerPrefs.GetString("_saveScreenString2") + " " + (refMan.systemLoader().uiTextHash["saved_to_my_notecards"] as string);
							PlayerPrefs.SetString("_saveScreenString2", string.Empty);
							
						}
						
						tookScreenshot = false;
						waitUntilNextUpdateForScreenshot = -1;
						
						PlayerPrefs.SetInt("_saveScreenshotFinished", 0);
					}
					else if(acceptedScreenshotName)
					{
						// The counter set to 3 drops to 2 on that same frame, so the save runs
						// three frames after the name is accepted.
						if(waitUntilNextUpdateForScreenshot != 0) {
							waitUntilNextUpdateForScreenshot--;
							
						} else {
							// Type 1 requests a photo screenshot; a default name uses the current
							// time with "/" turned to "-" and ":" to ".".
							if(saveNotecardType == 1)
							{
								acceptedScreenshotName = false;
								
								string rightNow = System.DateTime.Now.ToString();
								
								rightNow = rightNow.Replace("/", "-");
								rightNow = rightNow.Replace(":", ".");
								
								if(screenshotName == string.Empty)
									screenshotName = "Screen Shot " + rightNow;
									
								PlayerPrefs.SetString("_saveScreenString", screenshotName);
								
								PlayerPrefs.SetInt("_saveScreen", 1);
							} else {
								// Any other type makes a notecard, "Notecard" with an appended
								// suffix when unnamed. Setting the finished flag here shows the
								// notecard message on the next frame.
								acceptedScreenshotName = false;
								
								bool shouldAppend = false;
								
								if(screenshotName == string.Empty) {
									screenshotName = "Notecard";
									shouldAppend = true;
								}
								
								screenshotName = refMan.notecardSaver().getNewNotecardName(refMan.quickviewLoader().lastQuickviewsSelection, screenshotName, shouldAppend);
								
								StartCoroutine(refMan.notecardSaver().makeNewNotecard(refMan.quickviewLoader().lastQuickviewsSelection, screenshotName) );
	
								PlayerPrefs.SetString("_saveScreenString", string.Empty);
								PlayerPrefs.SetString("_saveScreenString2", screenshotName);
								PlayerPrefs.SetInt("_saveScreenshotFinished", 1);
							}
							
							screenshotName = string.Empty;
							saveNotecardType = 0;
						}
					}
				}
					
				// Email completion clears the screenshot state and shows the saved message.
				if(PlayerPrefs.GetInt("_emailFinished") == 1)
				{
					screenshotMessage = true;
					screenshotMessageTime = Time.time;
					screenshotString = refMan.systemLoader().uiTextHash["screenshot_saved_to_photos"] as string;
					emailScreenshot = false;
					tookScreenshot = false;
					PlayerPrefs.SetInt("_emailFinished", 0);
				}
			}
		} else {
			// Until the timeline is initialized the camera fills the screen, except in screenshot
			// or preview mode, and the controls stay hidden.
			if(!screenshotMode && !previewMode)
				refMan.main_VB().getMainCameraObj().camera.rect = new Rect(0, 0, 1, 1);
				
			toggleControls(false);
		}
		
		// Sets the flag the search dismissal above reads on the next frame; it clears on release.
		if(Input.GetMouseButtonDown(0))
		{
			if(touchingSearchResults())
				touchStartedOnSearch = true;
		} else if(Input.GetMouseButtonUp(0))
			touchStartedOnSearch = false;
	}
}
