/*
 * Draws one horizontally scrolling row of view thumbnails with Unity's immediate-mode GUI: either
 * the built-in quickviews for one body system or the user's saved views under "my_views". The
 * system string picks the view list, the localized header text and the thumbnail textures, and
 * systemNumber picks both the row's vertical slot and its entries in the shared quickviewsPos,
 * quickviewsMaxScroll and quickviewsFadeTime arrays. Clicking a built-in thumbnail either opens
 * the in-app purchase screen or loads the view's extra scene and runs the view through the
 * quickview loader. Saved views add Edit/Done and sort buttons, and in edit mode they add rename
 * and delete controls. GUI.enabled and GUI.color are saved at entry and restored at exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class guiMenu : MonoBehaviour, guiInterface
{

	/// <summary>
	/// Both the layout and the scroll offset are read from and written back to fields on every
	/// call, so each call fully redraws the row and handles any click made during that GUI pass.
	/// </summary>
	public void  displayHorizontalQuickviewsScroll ( string system , int systemNumber  ){
		// Stored in a shared field rather than a local; at retina factor 2 the button height is
		// 250.
		thumbButtonHeight = 125 * getRetinaFactor ();
		bool disabledState = GUI.enabled;
		Color previousColor = GUI.color;
		// While the menu is being swiped or dragged, every control in the row is disabled so a
		// swipe can't fire a thumbnail button; the white color with alpha 2 is applied to
		// everything drawn until the restore at the end.
		if ((refMan.menuSwipeController().IsSwiping()|| beingDragged)) {
			GUI.enabled = false;
			GUI.color = new Color (1, 1, 1, 2);
		}
		System.Collections.Generic.List<QuickviewObject>  viewList = null;
		System.Collections.Generic.List<CustomView>  customViewList = null;
		string  categoryText = null;
		string  imageDir = null;
		string  retinaString = string.Empty;
		bool  lockPanStagesBeforeIndex = false;
		// Thumbnail images are drawn 256 units square (times the retina factor), wider than the
		// 155-unit panel, and centered over it.
		int  quickviewWidth = 256 * getRetinaFactor ();
		if (retinaDisplay) retinaString = "retina"; else retinaString = "standard";
		string  selectedSystem;
		selectedSystem = system;
		// Each recognized system sets the view list, the header text key and a language-, density-
		// and gender-specific image path prefix; an unrecognized system leaves all of them null.
		if (selectedSystem == ("regional")) {
			viewList = refMan.quickviewLoader ().regionalViewlist;
			categoryText = refMan.systemLoader ().uiTextHash ["regional_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Reg_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Reg_thumb_";
		} else if (selectedSystem == ("skeletal")) {
			viewList = refMan.quickviewLoader ().skeletalViewlist;
			categoryText = refMan.systemLoader ().uiTextHash ["skeletal_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Skel_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Skel_thumb_";
			// Only the skeletal row sets this, which restricts the lock on unpurchased content to
			// a fixed set of indices instead of every thumbnail.
			lockPanStagesBeforeIndex = true;
		} else if (selectedSystem == ("digestive")) {
			viewList = refMan.quickviewLoader ().digestiveViewlist;
			categoryText = refMan.systemLoader ().uiTextHash ["digestive_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Dig_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Dig_thumb_";
		} else if (selectedSystem == ("circulatory")) {
			viewList = refMan.quickviewLoader ().circulatoryViewlist;
			categoryText = refMan.systemLoader ().uiTextHash ["circulatory_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Circ_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Circ_thumb_";
		} else if (selectedSystem == ("nervous")) {
			viewList = refMan.quickviewLoader ().nervousViewlist;
			categoryText = refMan.systemLoader ().uiTextHash ["nervous_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Nerve_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Nerve_thumb_";
		} else if (selectedSystem == ("muscular")) {
			viewList = refMan.quickviewLoader ().muscularViewlist;
			categoryText = refMan.systemLoader ().uiTextHash ["muscular_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Musc_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Musc_thumb_";
		} else if (selectedSystem == ("reproductive")) if (refMan.genderManager ().getGender () == "male") {
			imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Repro_thumb_";
			categoryText = refMan.systemLoader ().uiTextHash [system + "_views_" + refMan.genderManager ().getGender ()] as string;
			viewList = refMan.quickviewLoader ().maleReproductiveViewlist;
		} else {
			imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Repro_thumb_";
			categoryText = refMan.systemLoader ().uiTextHash ["reproductive_views_female"] as string;
			viewList = refMan.quickviewLoader ().reproductiveViewlist;
		} else if (selectedSystem == ("respiratory")) {
			viewList = refMan.quickviewLoader ().respiratoryViewlist;
			categoryText = refMan.systemLoader ().uiTextHash [system + "_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Resp_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Resp_thumb_";
		} else if (selectedSystem == ("urinary")) if (refMan.genderManager ().getGender () == "male") {
			imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Urine_thumb_";
			categoryText = refMan.systemLoader ().uiTextHash [system + "_views_" + refMan.genderManager ().getGender ()] as string;
			viewList = refMan.quickviewLoader ().maleUrinaryViewlist;
		} else {
			imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Urine_thumb_";
			categoryText = refMan.systemLoader ().uiTextHash ["urinary_views_female"] as string;
			viewList = refMan.quickviewLoader ().urinaryViewlist;
		} else if (selectedSystem == ("lymphatic")) {
			viewList = refMan.quickviewLoader ().lymphaticViewlist;
			categoryText = refMan.systemLoader ().uiTextHash [system + "_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Lymph_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Lymph_thumb_";
		} else if (selectedSystem == ("endocrine")) {
			viewList = refMan.quickviewLoader ().endocrineViewlist;
			categoryText = refMan.systemLoader ().uiTextHash [system + "_views"] as string;
			if (refMan.genderManager ().getGender () == "male") imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Male_Endo_thumb_"; else imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Endo_thumb_";
		} else if (selectedSystem == ("senses")) {
			viewList = refMan.quickviewLoader ().sensesViewlist;
			categoryText = refMan.systemLoader ().uiTextHash [system + "_views"] as string;
			// The senses row has a single image prefix with no male variant.
			imageDir = "quickviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/Senses_thumb_";
		} else if (selectedSystem == ("my_views")) {
			// Saved views come from the view saver rather than the quickview loader, and no image
			// prefix is set for them.
			customViewList = viewSaverReference.viewList;
			categoryText = refMan.systemLoader ().uiTextHash ["my_views"] as string;
		} else {
		}
		int panelWidth = (155 * getRetinaFactor ());
		int spacingWidth = (15 * getRetinaFactor ());
		// The first panel starts half a gap in; each panel then takes panelWidth + spacingWidth,
		// so at factor 1 the panels start at x = 7, 177, 347 and so on.
		int horizontalPos = spacingWidth / 2;
		// Each system row sits one thumbSectionHeight lower per systemNumber; the saved-views row
		// is instead pinned just under the top bar.
		int thumbTitleVerticalPos = (int)(topBarHeight + thumbScrollStart + thumbSectionHeight * systemNumber + 30 * getRetinaFactor ());
		if ((system == "my_views")) thumbTitleVerticalPos = (int)(topBarHeight + 30 * getRetinaFactor ());
		string  thumbBGSuffix = string.Empty;
		Texture2D  dynamicSkinnedBGTex = null;
		int  labelCenteringOffset = 0;
		string  loadFile = null;
		if (skinMode == "DARK") thumbBGSuffix = "_black"; else thumbBGSuffix = string.Empty;
		// One border texture, with a "_black" suffix in the dark skin, is reused for the four edge
		// strips drawn around each thumbnail.
		Texture2D  thumbBGTex = Resources.Load ("textures/global/universal/im_thumbnailborder_en_sd" + thumbBGSuffix) as Texture2D;
		// The category header is drawn 35 units above the row's top.
		GUI.Box (new Rect (29 * getRetinaFactor (), thumbTitleVerticalPos - 35 * getRetinaFactor (), Screen.width, 20 * getRetinaFactor ()), categoryText, "animationsHead");
		if ((system != "my_views")) {
			// The scroll position is kept per row in quickviewsPos and written back each call. The
			// content width is one panel plus gap per view, e.g. 10 views at factor 1 give 1700.
			quickviewsPos [systemNumber] = GUI.BeginScrollView (new Rect (20 * getRetinaFactor (), thumbTitleVerticalPos, Screen.width - 60 * getRetinaFactor (), thumbButtonHeight + 25 * getRetinaFactor ()), quickviewsPos [systemNumber], new Rect (0, 0, (panelWidth + spacingWidth) * viewList.Count, thumbButtonHeight));
			for (int i = 0; i < viewList.Count; i++) {
				// Culls panels outside the viewport. A panel is skipped when its right edge lies
				// left of the scroll offset or its left edge, less the offset, lies past the
				// visible width. Example at factor 1 with offset 400: a panel at x 347 ends at
				// 502, so it is drawn.
				if (((!(horizontalPos + panelWidth < quickviewsPos [systemNumber].x)) && (!(horizontalPos - quickviewsPos [systemNumber].x > Screen.width - 60 * getRetinaFactor ())))) {
					bool needInAppPurchase = false;
					string  thumbLabelText = string.Empty + viewList[i].shortName.ToString ();
					// Without a purchase, every thumbnail needs purchase unless
					// lockPanStagesBeforeIndex is set, in which case only the listed indices do.
					// For example, skeletal index 3 is locked, skeletal index 4 is free, and
					// regional index 4 is locked.
					if (!purchased) if ((!lockPanStagesBeforeIndex || i == 3 || i == 7 || i == 8 || i == 10 || i == 13 || i == 15 || i == 18)) needInAppPurchase = true;
					Texture2D  displayImage = null;
					if (refMan.genderManager ().getGender () == "male") {
						// For the male gender the male texture list is used when it is non-null
						// and long enough; a null entry in it falls back to the same index in the
						// plain system list, and a missing or short male list leaves no image.
						if (!(thumbSystemList [system + "_male"] == null) && (thumbSystemList [system + "_male"] as System.Collections.Generic.List<Texture2D> ).Count > i) if ((thumbSystemList [system + "_male"] as System.Collections.Generic.List<Texture2D> )[i] != null) displayImage = (thumbSystemList [system + "_male"] as System.Collections.Generic.List<Texture2D> )[i]; else displayImage = (thumbSystemList [system] as System.Collections.Generic.List<Texture2D> )[i];
					} else if (!(thumbSystemList [system] == null) && (thumbSystemList [system] as System.Collections.Generic.List<Texture2D> ).Count > i) displayImage = (thumbSystemList [system] as System.Collections.Generic.List<Texture2D> )[i];
					// Horizontal centering uses integer math: at factor 1, (256 - 155) / 2 = 50,
					// so the image starts 50 units left of the panel.
					if (displayImage != null) GUI.DrawTexture (new Rect (horizontalPos - (quickviewWidth - panelWidth) / 2, 5 * getRetinaFactor (), quickviewWidth, quickviewWidth), displayImage);
					// In edit mode, or once input has moved, and whenever an overlay covers this
					// row, the thumbnail is drawn as an inert box instead of a button. For the
					// contact, help and more overlays, that means the row's bottom, less the
					// vertical scroll, reaches the overlay's top.
					if (editScreensMode || movedInputFlag) GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), thumbLabelText, "quickviewsThumb");
					else if (contactFlag && !(thumbTitleVerticalPos + 5 * getRetinaFactor () + thumbButtonHeight - quickviewsVerticalPos.y < contactRect.y)) GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), thumbLabelText, "quickviewsThumb");
					else if (otherAppsFlag && otherAppsRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), thumbLabelText, "quickviewsThumb");
					else if (helpFlag && !(thumbTitleVerticalPos + 5 * getRetinaFactor () + thumbButtonHeight - quickviewsVerticalPos.y < helpRect.y)) GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), thumbLabelText, "quickviewsThumb");
					else if (moreFlag && !(thumbTitleVerticalPos + 5 * getRetinaFactor () + thumbButtonHeight - quickviewsVerticalPos.y < moreRect.y) && !(horizontalPos + panelWidth + quickviewsPos[systemNumber].x < moreRect.x)) GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), thumbLabelText, "quickviewsThumb");
					else if (selectSystemsFlag) GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), thumbLabelText, "quickviewsThumb");
					else if (GUI.Button (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), thumbLabelText, "quickviewsThumb") && !touchingHelp ()) {
						if (!needInAppPurchase) {
							otherAppsFlag = false;
							// The PlayerPrefs flag makes the tips appear once, on the first view
							// ever opened.
							if (PlayerPrefs.GetInt ("_everShownTips_v5013", 0) != 1) {
								tipsFlag = true;
								PlayerPrefs.SetInt ("_everShownTips_v5013", 1);
							}
							loadFile = viewList[i].scene;
							refMan.quickviewLoader ().quickviewsSelection = system;
							// A different scene name tears down the current extra scenes first. An
							// empty name means the view needs no extra scene, so thumbnails are
							// unloaded and the view runs at once; the same scene only re-runs the
							// view.
							if (currExtraScene != loadFile) {
								destroyExtraScenes ();
								currExtraScene = loadFile;
								if (currExtraScene != string.Empty) loadExtraScene (currExtraScene, viewList[i]);
								else {
									unloadThumbTextures ();
									refMan.quickviewLoader ().executeView (viewList[i]);
								}
							} else {
								unloadThumbTextures ();
								refMan.quickviewLoader ().executeView (viewList[i]);
							}
							editScreensMode = false;
							showLogo = true;
						} else {
							// Locked thumbnails open the purchase flow at its first screen instead
							// of loading anything.
							currentPurchaseScreen = 0;
							toggleInAppPurchase (true);
						}
					}
				}
				// The lock badge uses the same index rule as needInAppPurchase but lies outside
				// the visibility test, so it and the border strips below are drawn for every
				// panel.
				if (!purchased) if ((!lockPanStagesBeforeIndex || i == 3 || i == 7 || i == 8 || i == 10 || i == 13 || i == 15 || i == 18)) GUI.Box (new Rect (horizontalPos + 1 * getRetinaFactor (), 6 * getRetinaFactor (), 57 * getRetinaFactor (), 57 * getRetinaFactor ()), Resources.Load ("animations/thumbs/" + texFolder + "/im_locked_en" + thumbBGSuffix) as Texture2D, "noBG");
				// The four strips are the top, left, bottom and right edges, each one unit (times
				// the retina factor) thick.
				GUI.DrawTexture (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, 1 * getRetinaFactor ()), thumbBGTex);
				GUI.DrawTexture (new Rect (horizontalPos, 5 * getRetinaFactor (), 1 * getRetinaFactor (), thumbButtonHeight), thumbBGTex);
				GUI.DrawTexture (new Rect (horizontalPos, 5 * getRetinaFactor () + thumbButtonHeight, panelWidth, 1 * getRetinaFactor ()), thumbBGTex);
				GUI.DrawTexture (new Rect (horizontalPos + panelWidth, 5 * getRetinaFactor (), 1 * getRetinaFactor (), thumbButtonHeight), thumbBGTex);
				// The offset advances even for culled panels, so later panels keep their correct
				// content positions.
				horizontalPos = horizontalPos + spacingWidth + panelWidth;
			}
			GUI.EndScrollView ();
			// The maximum scroll stored here equals the content width and feeds the scrubber drawn
			// under the row.
			quickviewsMaxScroll [systemNumber] = (panelWidth + spacingWidth) * viewList.Count;
			displayHorizontalScrubber (new Rect (30 * getRetinaFactor (), thumbTitleVerticalPos + thumbButtonHeight + 30 * getRetinaFactor (), Screen.width - 75 * getRetinaFactor (), 5 * getRetinaFactor ()), quickviewsPos [systemNumber].x, quickviewsMaxScroll [systemNumber], quickviewsFadeTime [systemNumber]);
		} else {
			string  customImageDir = "savedviews/" + refMan.systemLoader ().currentLanguage + "/" + retinaString + "/";
			string  retinaSuffix = string.Empty;
			string  skinSuffix = string.Empty;
			if (retinaDisplay) retinaSuffix = "_hd"; else retinaSuffix = "_sd";
			if (skinMode == "DARK") skinSuffix = "dark"; else skinSuffix = "light";
			// An empty saved-view list shows a placeholder message and forces edit mode off, since
			// there is nothing to edit.
			if (customViewList.Count == 0) {
				GUI.DrawTexture (new Rect ((Screen.width - 768 * getRetinaFactor ()) / 2, thumbTitleVerticalPos + 20 * getRetinaFactor (), 768 * getRetinaFactor (), 75 * getRetinaFactor ()), Resources.Load ("textures/global/universal/" + skinSuffix + "_gray") as Texture2D);
				GUI.Label (new Rect ((Screen.width - 768 * getRetinaFactor ()) / 2, thumbTitleVerticalPos + 20 * getRetinaFactor (), 768 * getRetinaFactor (), 75 * getRetinaFactor ()), "Use the Save View feature to add custom views.", "noViewsText");
				editScreensMode = false;
			} else {
				// While the systems selector is open these buttons are hidden and edit mode is
				// cleared. Each button is ignored while the touch keyboard is visible.
				if (!selectSystemsFlag) {
					if (!editScreensMode) {
						if (GUI.Button (new Rect (110 * getRetinaFactor (), thumbTitleVerticalPos - 35 * getRetinaFactor () + 7 * getRetinaFactor (), navButtonWidth, navButtonHeight), "Edit") && !TouchScreenKeyboard.visible) editScreensMode = true;
					} else if (GUI.Button (new Rect (110 * getRetinaFactor (), thumbTitleVerticalPos - 35 * getRetinaFactor () + 7 * getRetinaFactor (), navButtonWidth, navButtonHeight), "Done") && !TouchScreenKeyboard.visible) editScreensMode = false;
					// The sort button offers the opposite of the current order: alphabetical order
					// shows "Sort by Date", which calls timeSort.
					if (viewSaverReference.sortBy == "alpha") {
						if (GUI.Button (new Rect (240 * getRetinaFactor (), thumbTitleVerticalPos - 35 * getRetinaFactor () + 7 * getRetinaFactor (), navButtonWidth, navButtonHeight), "Sort by Date") && !TouchScreenKeyboard.visible) viewSaverReference.timeSort ();
					} else if (GUI.Button (new Rect (240 * getRetinaFactor (), thumbTitleVerticalPos - 35 * getRetinaFactor () + 7 * getRetinaFactor (), navButtonWidth, navButtonHeight), "Sort by Name") && !TouchScreenKeyboard.visible) viewSaverReference.alphaSort ();
				} else editScreensMode = false;
				// The row is pushed down 29 units to leave room for the Edit and Sort buttons
				// above it.
				float  extraTopPadding = 29 * getRetinaFactor ();
				thumbTitleVerticalPos = (int)(thumbTitleVerticalPos + extraTopPadding);
				quickviewsPos [systemNumber] = GUI.BeginScrollView (new Rect (20 * getRetinaFactor (), thumbTitleVerticalPos, Screen.width - 60 * getRetinaFactor (), thumbButtonHeight + 25 * getRetinaFactor ()), quickviewsPos [systemNumber], new Rect (0, 0, (panelWidth + spacingWidth) * customViewList.Count, thumbButtonHeight));
				for (int i = 0; i < customViewList.Count; i++) {
					// The negated Unity object test is true only when the saved thumbnail texture
					// exists, so a missing thumbnail yields null here.
					if (!customViewList [i].thumb == false) dynamicSkinnedBGTex = customViewList [i].thumb; else dynamicSkinnedBGTex = null;
					labelCenteringOffset = 0;
					GUIStyle  thumbStyle = null;
					Texture2D  whiteOutlineTex = null;
					// A thumbnail shorter than the button gets a white box behind it, a copied
					// style with white text and a centering offset. Example at factor 1: a button
					// 125 tall and an image 95 tall give (125 - 95) / 2 = 15.
					if ((!(dynamicSkinnedBGTex == null) && dynamicSkinnedBGTex.height < thumbButtonHeight)) {
						thumbStyle = new GUIStyle (GUI.skin.GetStyle ("quickviewsThumb"));
						GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), string.Empty, "whiteBox");
						labelCenteringOffset = (thumbButtonHeight - dynamicSkinnedBGTex.height) / 2;
						thumbStyle.active.textColor = Color.white;
						thumbStyle.hover.textColor = Color.white;
						thumbStyle.normal.textColor = Color.white;
						whiteOutlineTex = Resources.Load ("textures/global/universal/white") as Texture2D;
					}
					// GUI state is saved per panel so the disabling below affects only this
					// thumbnail.
					bool  tempDisabledState = GUI.enabled;
					Color  tempPreviousColor = GUI.color;
					// The same overlay rules that turn built-in thumbnails into inert boxes here
					// disable the saved-view button instead, with the same faded color.
					if ((editScreensMode || (contactFlag && thumbTitleVerticalPos + 5 * getRetinaFactor () + thumbButtonHeight - quickviewsVerticalPos.y >= contactRect.y) || (otherAppsFlag && otherAppsRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) || (helpFlag && thumbTitleVerticalPos + 5 * getRetinaFactor () + thumbButtonHeight - quickviewsVerticalPos.y >= helpRect.y) || (moreFlag && !(thumbTitleVerticalPos + 5 * getRetinaFactor () + thumbButtonHeight - quickviewsVerticalPos.y < moreRect.y) && horizontalPos + panelWidth + quickviewsPos[systemNumber].x >= moreRect.x) || selectSystemsFlag)) {
						GUI.enabled = false;
						GUI.color = new Color (1, 1, 1, 2);
					}
					// While a view is being renamed, its button shows the text typed so far; the
					// button is raised by the centering offset so its content image sits centered.
					if (GUI.Button (new Rect (horizontalPos, 5 * getRetinaFactor () - labelCenteringOffset, panelWidth, thumbButtonHeight), new GUIContent ((viewNameString != string.Empty && renameScreensTarget == i) ? viewNameString : customViewList[i].name, dynamicSkinnedBGTex), labelCenteringOffset != 0 ? thumbStyle : GUI.skin.GetStyle ("quickviewsThumb")) && !touchingHelp ()) {
						otherAppsFlag = false;
						notecardFlag = false;
						refMan.notecardSaver ().unloadNotecardThumbs ();
						// Opening a view saved under the other gender switches gender first,
						// remembers the view in genderSwitchView, and picks the localized "switch"
						// notice. The notice time is stamped even when the gender doesn't change.
						if (customViewList[i].gender != refMan.genderManager ().getGender ()) {
							genderSwitchView = customViewList[i];
							refMan.genderManager ().setGender (customViewList[i].gender);
							genderChanged = true;
							if (refMan.genderManager ().getGender () == "female") addedGenderDisplay = refMan.systemLoader ().uiTextHash ["switch_female"] as string;
							else addedGenderDisplay = refMan.systemLoader ().uiTextHash ["switch_male"] as string;
						}
						addedGenderTime = Time.time;
						if (PlayerPrefs.GetInt ("_everShownTips_v5013", 0) != 1) {
							tipsFlag = true;
							PlayerPrefs.SetInt ("_everShownTips_v5013", 1);
						}
						loadFile = customViewList[i].scene;
						Debug.Log (currExtraScene + " =? " + loadFile + " scene check");
						// Same scene-switching rule as for built-in views, but it goes through the
						// custom loaders and doesn't unload thumbnail textures.
						if (currExtraScene != loadFile) {
							Debug.Log ("about to call destroy extra scenes..");
							destroyExtraScenes ();
							currExtraScene = loadFile;
							if (currExtraScene != string.Empty) loadExtraSceneCustom (currExtraScene, customViewList[i]);
							else refMan.quickviewLoader ().executeCustomView (customViewList[i]);
						} else {
							refMan.quickviewLoader ().executeCustomView (customViewList[i]);
						}
						showLogo = true;
					}
					// Restores the state saved before this panel so that the borders and the next
					// panel draw normally.
					GUI.enabled = tempDisabledState;
					GUI.color = tempPreviousColor;
					GUI.DrawTexture (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, 1 * getRetinaFactor ()), thumbBGTex);
					GUI.DrawTexture (new Rect (horizontalPos, 5 * getRetinaFactor (), 1 * getRetinaFactor (), thumbButtonHeight), thumbBGTex);
					GUI.DrawTexture (new Rect (horizontalPos, 5 * getRetinaFactor () + thumbButtonHeight, panelWidth, 1 * getRetinaFactor ()), thumbBGTex);
					GUI.DrawTexture (new Rect (horizontalPos + panelWidth, 5 * getRetinaFactor (), 1 * getRetinaFactor (), thumbButtonHeight), thumbBGTex);
					// Only padded thumbnails get a 2-unit white outline around the centered image,
					// after which the view name is redrawn on an unshifted box over it.
					if ((labelCenteringOffset != 0)) {
						GUI.DrawTexture (new Rect (horizontalPos + (panelWidth - dynamicSkinnedBGTex.width) / 2, 5 * getRetinaFactor () + (thumbButtonHeight - dynamicSkinnedBGTex.height) / 2 + 1 * getRetinaFactor (), dynamicSkinnedBGTex.width, 2 * getRetinaFactor ()), whiteOutlineTex);
						GUI.DrawTexture (new Rect (horizontalPos + (panelWidth - dynamicSkinnedBGTex.width) / 2, 5 * getRetinaFactor () + (thumbButtonHeight - dynamicSkinnedBGTex.height) / 2, 2 * getRetinaFactor (), dynamicSkinnedBGTex.height), whiteOutlineTex);
						GUI.DrawTexture (new Rect (horizontalPos + (panelWidth - dynamicSkinnedBGTex.width) / 2, 5 * getRetinaFactor () + dynamicSkinnedBGTex.height + (thumbButtonHeight - dynamicSkinnedBGTex.height) / 2, dynamicSkinnedBGTex.width + 1 * getRetinaFactor (), 2 * getRetinaFactor ()), whiteOutlineTex);
						GUI.DrawTexture (new Rect (horizontalPos + panelWidth - (panelWidth - dynamicSkinnedBGTex.width) / 2 - 1 * getRetinaFactor (), 5 * getRetinaFactor () + (thumbButtonHeight - dynamicSkinnedBGTex.height) / 2, 2 * getRetinaFactor (), dynamicSkinnedBGTex.height), whiteOutlineTex);
						GUI.Box (new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight), new GUIContent (customViewList[i].name), "quickviewsThumb");
					}
					// In edit mode each panel gains a rename strip starting 3 units above its
					// bottom edge, plus an invisible button over the lower part of the thumbnail
					// that also starts a rename.
					if (editScreensMode) {
						Rect  displayButtonRect = new Rect (horizontalPos, 5 * getRetinaFactor (), panelWidth, thumbButtonHeight);
						Rect  editButtonRect = new Rect ();
						Rect  renameButtonRect = new Rect ();
						renameButtonRect.width = displayButtonRect.width;
						renameButtonRect.height = 22 * getRetinaFactor ();
						renameButtonRect.x = displayButtonRect.x;
						renameButtonRect.y = displayButtonRect.y + thumbButtonHeight - 3 * getRetinaFactor ();
						GUIStyle  dynamicStyle = null;
						dynamicStyle = new GUIStyle ("renameBox");
						// The rename strip's pressed and hover background shows the load-bar fill
						// while a rename is pending, and otherwise follows the skin.
						if (needRename) {
							dynamicStyle.active.background = Resources.Load ("textures/global/universal/load_bar_fill") as Texture2D;
							dynamicStyle.hover.background = Resources.Load ("textures/global/universal/load_bar_fill") as Texture2D;
						} else if (skinMode == "DARK") {
							dynamicStyle.active.background = Resources.Load ("textures/global/universal/black") as Texture2D;
							dynamicStyle.hover.background = Resources.Load ("textures/global/universal/black") as Texture2D;
						} else {
							dynamicStyle.active.background = Resources.Load ("textures/global/universal/blue_bg_solid") as Texture2D;
							dynamicStyle.hover.background = Resources.Load ("textures/global/universal/blue_bg_solid") as Texture2D;
						}
						// Starting a rename opens the touch keyboard prefilled with the current
						// name, marks this index as the rename target and keeps the old name in
						// previousNameString.
						if (GUI.Button (new Rect (renameButtonRect.x, displayButtonRect.y + 32 * getRetinaFactor (), displayButtonRect.width, displayButtonRect.height - 32 * getRetinaFactor ()), string.Empty, "noBG") || GUI.Button (renameButtonRect, customViewList[i].name, dynamicStyle)) {
							kbIsRenaming = true;
							keyboard = TouchScreenKeyboard.Open (customViewList[i].name, TouchScreenKeyboardType.Default, false, false, false, false, refMan.systemLoader ().uiTextHash ["enter_name_view"] as string);
							renameScreensTarget = i;
							previousNameString = customViewList[i].name;
							Debug.Log ("Renaming..?");
						}
						// The delete control is an 18-unit minus icon at the panel's top-left
						// corner, nudged 7 units left, with a larger 32-unit invisible hit area at
						// the same spot.
						editButtonRect.x = displayButtonRect.x - 7 * getRetinaFactor ();
						editButtonRect.y = displayButtonRect.y;
						editButtonRect.width = 18 * getRetinaFactor ();
						editButtonRect.height = 18 * getRetinaFactor ();
						// Deletion is refused while a rename is in progress or still pending.
						if ((GUI.Button (editButtonRect, new GUIContent (string.Empty, Resources.Load ("savedviews/global/" + retinaString + "/Minus") as Texture), "noBG") || GUI.Button (new Rect (editButtonRect.x, editButtonRect.y, 32 * getRetinaFactor (), 32 * getRetinaFactor ()), string.Empty, "noBG"))) if (!kbIsRenaming && !needRename) {
							Debug.Log ("Deleting..?");
							viewSaverReference.removeView (i);
							// Removing a view shifts the later ones down, so the index steps back
							// and the loop revisits the same slot. Clearing customThumbsLoaded
							// flags the saved thumbnails for reload.
							i--;
							customThumbsLoaded = false;
						} else Debug.Log ("Not deleting because we're renaming!");
					}
					horizontalPos = horizontalPos + spacingWidth + panelWidth;
				}
				GUI.EndScrollView ();
				// Clears the last thumbnail reference once the loop ends.
				dynamicSkinnedBGTex = null;
				// As with built-in rows, the content width doubles as the maximum scroll value for
				// the scrubber.
				quickviewsMaxScroll [systemNumber] = (panelWidth + spacingWidth) * customViewList.Count;
				displayHorizontalScrubber (new Rect (30 * getRetinaFactor (), thumbTitleVerticalPos + thumbButtonHeight + 30 * getRetinaFactor (), Screen.width - 75 * getRetinaFactor (), 5 * getRetinaFactor ()), quickviewsPos [systemNumber].x, quickviewsMaxScroll [systemNumber], quickviewsFadeTime [systemNumber]);
			}
		}
		// Restores the global GUI state captured at entry, undoing the swipe or drag disabling
		// applied at the start.
		GUI.enabled = disabledState;
		GUI.color = previousColor;
	}

}
