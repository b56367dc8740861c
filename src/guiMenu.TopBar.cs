/*
 * Draws the menu's top bar with Unity's immediate-mode GUI, plus a box anchored at the bottom
 * right for text about a newly added object. displayTopBar runs on every GUI pass. It greys out
 * input while a popup or the help, more, store or contact menu is open. Then, inside a group
 * clipped to drawRegion, it draws the title area, the dark/light skin toggle, the
 * minimize/maximize control, the body-gender toggle and the product logo. Clicks change shared
 * state of the partial class, such as skinMode, screenMode, selectSystemsFlag and inTabSwitch, and
 * call other managers through refMan.
 */
using UnityEngine;
using System;

public partial class guiMenu : MonoBehaviour, guiInterface
{
	public void displayAddedInfo(string objName, string phrase) {
		// The height stays 0 and nothing is drawn while search results are shown.
		int height = 0;

		string infoText = objName + phrase;
		float drawWidth = searchResultsWidth;

		if (!showSearchResults)	{
			// Worked example: if CalcHeight returns 40 and getRetinaFactor() is 2, height is 40 +
			// 28 = 68. The int cast truncates any fraction. The box's top is then Screen.height -
			// bottomBarHeight - 68, so its bottom edge sits on the bottom bar.
			height = (int)(GUI.skin.GetStyle("addedObject").CalcHeight(new GUIContent(infoText), drawWidth) + 14 * getRetinaFactor()); // Since we can't use wordwrapping with unity-style guimenus, I had to make this function draw from the bottom up and calculate the info text height to determine where the top of the rect goes
			GUI.Box(new Rect(Screen.width - drawWidth, Screen.height - bottomBarHeight - height, drawWidth, height), infoText, "addedObject");
		}
	}
	
	public void displayTopBar(Rect drawRegion) {
		// Don't make anything clickable if we're displaying a popup or a help/error/more/store/contact menu
		if (isPopupDisplayed() || helpFlag || moreFlag || storeFlag || contactFlag) {
			// GUI.enabled and GUI.color stay set for every control drawn below, until the matching
			// check at the end of this method restores them.
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1, 2);
		}

		if (showTopBar && !screenshotMode) {
			
			// Inside the group, every Rect is relative to drawRegion's top-left corner. The group
			// must be closed by the EndGroup call further down.
			GUI.BeginGroup(drawRegion);
		
			int maxModeOffset = 0;
			// In landscape this shifts the right-side buttons further left. For example, with a
			// retina factor of 2 the offset is 20, so the skin toggle moves 40 left because it
			// uses the offset twice.
			if (ppOrientation >= 2 || testLandscape) maxModeOffset = 10 * getRetinaFactor();
			else maxModeOffset = 0;
		
			// The bar background, title and skin toggle are drawn only in MAX mode. The
			// minimize/maximize and gender controls below are drawn in both modes.
			if(screenMode == "MAX")
			{
		
				// Top Bar Bkg
				GUI.Box(new Rect(0, 0, drawRegion.width, drawRegion.height), String.Empty, "topBarBackground");
			
				// Skin Mode Toggle button
				if (skinMode == "DARK") GUI.Box(new Rect(drawRegion.width - 319 * getRetinaFactor() - maxModeOffset * 2, 7 * getRetinaFactor(), 31 * getRetinaFactor(), 31 * getRetinaFactor()), String.Empty, "colorToggleBW");
				else GUI.Box(new Rect(drawRegion.width - 319 * getRetinaFactor() - maxModeOffset * 2, 7 * getRetinaFactor(), 31 * getRetinaFactor(), 31 * getRetinaFactor()), String.Empty, "colorToggleWB");
				// An invisible 50x50 button sits over the 31x31 icon drawn above, which gives the
				// toggle a larger hit area.
				if (GUI.Button(new Rect(drawRegion.width - 329 * getRetinaFactor() - maxModeOffset * 2, 0, 50 * getRetinaFactor(), 50 * getRetinaFactor()), String.Empty, "noBG")) {
					if (skinMode == "DARK") {
						skinMode = "LIGHT";
						refMan.main_VB().getMainCameraObj().camera.backgroundColor = Color.white;
					
						if (retinaDisplay) {
							// The skin is reloaded for the current language and for the retina or
							// standard asset set, so it always matches the new skinMode.
							vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_retina");
							wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/retina/light/wheel_retina");
							// pixelInset is a Rect struct, so each change goes to a copy that must
							// be assigned back to take effect.
							Rect wheelInset = wheel.guiTexture.pixelInset;
							// Retina wheels use a 240-pixel inset and standard ones use 120.
							wheelInset.width = 240;
							wheel.guiTexture.pixelInset = wheelInset;
							wheelInset = wheel.guiTexture.pixelInset;
							wheelInset.height = 240;
							wheel.guiTexture.pixelInset = wheelInset;
						}
						else {
							vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin");
							wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/standard/light/wheel");
							Rect wheelInset = wheel.guiTexture.pixelInset;
							wheelInset.width = 120;
							wheel.guiTexture.pixelInset = wheelInset;
							wheelInset = wheel.guiTexture.pixelInset;
							wheelInset.height = 120;
							wheel.guiTexture.pixelInset = wheelInset;
						}
					
					}
					else {
						skinMode = "DARK";
						refMan.main_VB().getMainCameraObj().camera.backgroundColor = Color.black;
					
						if (retinaDisplay) {
							vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_retina_dark");
							wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/retina/dark/wheel_retina_dark");
							Rect wheelInset = wheel.guiTexture.pixelInset;
							wheelInset.width = 240;
							wheel.guiTexture.pixelInset = wheelInset;
							wheelInset = wheel.guiTexture.pixelInset;
							wheelInset.height = 240;
							wheel.guiTexture.pixelInset = wheelInset;
						}
						else {
							vbSkin = (GUISkin)Resources.Load("skins/" + refMan.systemLoader().currentLanguage + "/" + "VB_GUISkin_dark");
							wheel.guiTexture.texture = (Texture)Resources.Load("textures/global/standard/dark/wheel_dark");
							Rect wheelInset = wheel.guiTexture.pixelInset;
							wheelInset.width = 120;
							wheel.guiTexture.pixelInset = wheelInset;
							wheelInset = wheel.guiTexture.pixelInset;
							wheelInset.height = 120;
							wheel.guiTexture.pixelInset = wheelInset;
						}
					}
				
					// the bars take the same colour, and the next start keeps it (UIBarManager.switchBackground)
					refMan.uiBarManager().switchBackgroundInternal();
					// Stores 1 for dark and 0 for light.
					PlayerPrefs.SetInt("switchBackground", skinMode == "DARK" ? 1 : 0);
					// The previous skin and wheel textures are no longer referenced, so unloading
					// unused assets and collecting can free them.
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
				if (isQuizModeActive) {
					// The title shows the chosen quiz's name, or "Quizzes" if no quiz has been
					// chosen yet.
					if (GUI.Button(new Rect(5 * getRetinaFactor(), 0, 300 * getRetinaFactor(), topBarHeight), 
						hasQuizBeenChosen ? refMan.quizManager().quizFullName : "Quizzes", "topBarText")) {
					
						// While drawFlag is set, the navigation is replaced by a warning. In the
						// editor the warning is a flag; elsewhere it is an Android alert built
						// from localized text.
						if (!drawFlag) refMan.guiFunctions().resetAll("unity");
						else {
							if (Application.platform == RuntimePlatform.OSXEditor) showingDrawPopupWarning = true;
							else EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
						}
					}
				}
				else {
					// A title button is drawn only when no quickview selection is active.
					// Otherwise a plain label is shown.
					if (refMan.quickviewLoader().quickviewsSelection == String.Empty) {
						// In a freemium build that has not been purchased, the name is cut after
						// the first "." and one more character. For example, "3. Heart" has "." at
						// index 1, so Substring(3) gives "Heart".
						string infoTextToDisplay = refMan.quickviewLoader().quickviewsFullName;

						// Check to see if this is a demo
						if (freemium && !purchased && infoTextToDisplay.IndexOf(".") != -1) infoTextToDisplay = infoTextToDisplay.Substring(infoTextToDisplay.IndexOf(".") + 2);

						if (GUI.Button(new Rect(5 * getRetinaFactor(), 0, 300 * getRetinaFactor(), topBarHeight), 
							infoTextToDisplay, 
							"topBarText")) {

							// Clicking the title reloads the current view.
							if (!drawFlag) refMan.quickviewLoader().reloadCurrentView();
							else {
								if (Application.platform == RuntimePlatform.OSXEditor) showingDrawPopupWarning = true;
								else EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
							}
						}
					}
					else if (animationsFlag) GUI.Label(new Rect(5 * getRetinaFactor(), 0, 300 * getRetinaFactor(), topBarHeight), "Animations", "topBarText");
					else {
						GUI.Label(new Rect(5 * getRetinaFactor(), 0, 300 * getRetinaFactor(), topBarHeight), 
							!notecardFlag ? "Atlas" : "My Library", "topBarText");

						// Select Systems button
						if (!notecardFlag) {
							// Two buttons share one action: the textured 23-pixel button, centered
							// vertically in the bar, and an invisible button covering the full bar
							// height. The texture path uses the "en" folder whatever the current
							// language.
							if ((GUI.Button(new Rect(87 * getRetinaFactor(), (topBarHeight - 23 * getRetinaFactor())/2, 117 * getRetinaFactor(), 23 * getRetinaFactor()), 
								Resources.Load("textures/en/" + texFolder + "/" + skinMode.ToLower() + "/btn_select_systems_en") as Texture2D, 
								"noBG")) || GUI.Button(new Rect(87 * getRetinaFactor(), 0, 117 * getRetinaFactor(), topBarHeight), String.Empty, "noBG")) {
								if (!editScreensMode) {
									// Opening or closing is ignored in editScreensMode. The stored
									// rect records the button's area for later use.
									selectSystemsRect = new Rect(87 * getRetinaFactor(), 0, 117 * getRetinaFactor(), topBarHeight);
									selectSystemsFlag = !selectSystemsFlag;
								}
							}
						}
					}
				}
			}
			// The branding and minimize/maximize controls appear only on the plain quickview
			// screen. Quiz mode and quickview selections get the gender toggle instead.
			if (refMan.quickviewLoader().quickviewsSelection == String.Empty && !isQuizModeActive) {

				if(screenMode == "MIN") {

					string brandingImgSrc = String.Empty;
					// Each else binds to the nearest unmatched if. Dark mode picks the retina or
					// standard dark logo; any other mode picks the retina or standard light logo.
					if (skinMode == "DARK") if (retinaDisplay) brandingImgSrc = "textures/" + refMan.systemLoader().currentLanguage + "/retina/dark/company_logo_retina_dark";
					else brandingImgSrc = "textures/" + refMan.systemLoader().currentLanguage + "/standard/dark/company_logo_dark";
					else if (retinaDisplay) brandingImgSrc = "textures/" + refMan.systemLoader().currentLanguage + "/retina/light/company_logo_retina";
					else brandingImgSrc = "textures/" + refMan.systemLoader().currentLanguage + "/standard/light/company_logo";

					GUI.Box(new Rect(10 * getRetinaFactor(), 9 * getRetinaFactor(), 152 * getRetinaFactor(), 26 * getRetinaFactor()), (Texture)Resources.Load(brandingImgSrc));

					// In MIN mode this button sets MAX and turns the GUI, joystick and wheel back
					// on before repositioning.
					if (GUI.Button(new Rect(drawRegion.width - 255 * getRetinaFactor() - maxModeOffset, 4 * getRetinaFactor(), 35 * getRetinaFactor(), 35 * getRetinaFactor()), String.Empty, "minimize"))
					{
						screenMode = "MAX";
	
						refMan.main_VB().setReadyForGUI(true);
						refMan.main_VB().setJoystickEnabled(true);
						refMan.main_VB().setWheelEnabled(true);
	
						reposition(true);
					}
				}
				else {
					// In MAX mode this button switches to MIN, disables input, frees unused assets
					// and repositions. While drawFlag is set, it shows the leave-notecard warning
					// instead.
					if (GUI.Button(new Rect(drawRegion.width - 255 * getRetinaFactor() - maxModeOffset, 4 * getRetinaFactor(), 35 * getRetinaFactor(), 35 * getRetinaFactor()), String.Empty, "maximize")) {
						if (!drawFlag) {
							screenMode = "MIN";
							
							refMan.main_VB().setReadyForGUI(false);
							refMan.main_VB().setJoystickEnabled(false);
							refMan.main_VB().setWheelEnabled(false);
							
							toggleButtons("maximize");

							Resources.UnloadUnusedAssets();
							System.GC.Collect();
							
							reposition(true);
						}
						else {
							if (Application.platform == RuntimePlatform.OSXEditor) showingDrawPopupWarning = true;
							else EtceteraAndroid.showAlert("Leaving Create Notecard", (refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string), "Ok", "Cancel");
						}
					}
				}
			}
			else {
				// The gender toggle is shown only for English, outside notecard, quiz and
				// animations modes.
				if (refMan.systemLoader().currentLanguage == "en" && !notecardFlag && !isQuizModeActive && !animationsFlag) {
					if (refMan.genderManager().getGender() == "male") { // Presently in Male body mode
						if (GUI.Button(new Rect(drawRegion.width - 278 * getRetinaFactor() - maxModeOffset, 
							10 * getRetinaFactor(), 
							74 * getRetinaFactor(), 
							22 * getRetinaFactor()), 
							(Texture)Resources.Load("textures/" + refMan.systemLoader().currentLanguage + "/" + texFolder + "/" + skinMode.ToLower() + "/btn_togglemale_en"), 
							"noBG") || GUI.Button(new Rect(drawRegion.width - 275 * getRetinaFactor() - maxModeOffset, 0, 74 * getRetinaFactor(), topBarHeight), String.Empty, "noBG")) {

							// inTabSwitch is set before the view switch is called.
							inTabSwitch = true;

							refMan.genderManager().switchToFemaleViews();
						}
					}
					else { // Presently in Female body mode
						if (GUI.Button(new Rect(drawRegion.width - 278 * getRetinaFactor() - maxModeOffset, 
							10 * getRetinaFactor(), 
							74 * getRetinaFactor(), 
							22 * getRetinaFactor()), 
							(Texture)Resources.Load("textures/" + refMan.systemLoader().currentLanguage + "/" + texFolder + "/" + skinMode.ToLower() + "/btn_togglefemale_en"), 
							"noBG") || GUI.Button(new Rect(drawRegion.width - 275 * getRetinaFactor() - maxModeOffset, 0, 74 * getRetinaFactor(), topBarHeight), String.Empty, "noBG")) {
								
							inTabSwitch = true;

							refMan.genderManager().switchToMaleViews();
						}
					}
				}
			}
			// The logo is drawn last, so it sits above the other controls in the bar.
			if (showLogo) GUI.Box(new Rect(drawRegion.width - 199 * getRetinaFactor(), 6 * getRetinaFactor(), 194 * getRetinaFactor(), 32 * getRetinaFactor()), String.Empty, "productLogo");
		
			GUI.EndGroup();	
		}

		// Clickables reenabled
		if (isPopupDisplayed() || helpFlag || moreFlag || storeFlag || contactFlag) {
			// This condition is evaluated again here, so the defaults are restored only if it
			// still holds after the clicks handled above.
			GUI.enabled = true;
			GUI.color = new Color(1, 1, 1, 1);
		}
	}

}
