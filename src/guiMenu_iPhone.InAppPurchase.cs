/*
 * Draws the iPhone in-app purchase screens with Unity's immediate-mode GUI, so each method runs on
 * every OnGUI pass and rebuilds the whole layout from the current screen size. Portrait is picked
 * when the height exceeds the width, and every pixel constant is multiplied by getRetinaFactor().
 * displayInAppPurchaseStandard draws one animation pack's page chosen by currentPurchaseScreen,
 * and it passes screen 0 to displayInAppPurchaseFreemium when freemium is set. The freemium page
 * also shrinks the main camera's viewport and writes the shared boxWidth, boxHeight and
 * controlRect fields. The rest handles alert-dialog buttons, locks or frees the screen
 * orientation, and runs a screenshot coroutine.
 */
using UnityEngine;
using System.Collections;

public partial class guiMenu_iPhone : guiMenu {
	
	// OnGUI calls

	public void displayInAppPurchaseStandard () {
		int bannerHeight;
		int bannerTop;
		// Held fixed at "retina", so the buy button and page dots always load from the retina
		// folder; dimensionString only changes the landscape pack image.
		string retinaString = "retina";
		string dimensionString;
		if (retinaDisplay) { // 960x640
			dimensionString = "hd";
		} else { // 480x320
			dimensionString = "sd";
		}
		
		string animationList;
		
		// Other screens index packList with currentPurchaseScreen minus animationsPackOffset. With
		// an offset of 1, screen 2 reads packList[1] and loads the image im_pack2.
		if (currentPurchaseScreen == 0 && freemium) {
			displayInAppPurchaseFreemium();
		} else {
			// The two movie lists are joined with ", ", and the next line turns newlines into ", "
			// as well. A list "A\nB" joined with "C" becomes "A, B, C" after the prefix.
			animationList = refMan.animationsLoader().packList[currentPurchaseScreen-animationsPackOffset].movieListA + ", " + refMan.animationsLoader().packList[currentPurchaseScreen-animationsPackOffset].movieListB;
			animationList = "Purchase the rest of the animations in this pack: " + animationList.Replace("\n",", ");
			
			// The test is strict, so a square screen takes the landscape branch.
			if (Screen.height > Screen.width) { // Portrait mode
				bannerHeight = 56*getRetinaFactor();
				// Used as the height of the gray background below the banner, so that background
				// fills the rest of the screen.
				bannerTop = Screen.height-bannerHeight;
				int imgHeight = 330*getRetinaFactor();

				GUI.DrawTexture(new Rect(0,0,Screen.width,bannerHeight), Resources.Load("in_app_store/universal/bg_tealswatch") as Texture2D);
				GUI.DrawTexture(new Rect(0,bannerHeight,Screen.width,bannerTop),Resources.Load("in_app_store/universal/bg70grayswatch") as Texture2D);

				// The stretch background has a fixed height of 330 scaled pixels, and the pack
				// image is drawn over it from the same top edge.
				GUI.DrawTexture(new Rect(0,bannerHeight,Screen.width,330*getRetinaFactor()),Resources.Load("in_app_store/universal/bg_list_stretch") as Texture2D);
				GUI.DrawTexture(new Rect(0,bannerHeight,Screen.width,imgHeight), Resources.Load("in_app_store/iphone/im_pack"+(currentPurchaseScreen+1-animationsPackOffset)+"_en_hd_port") as Texture2D);
				
				GUI.DrawTexture (new Rect(8*getRetinaFactor(), 10*getRetinaFactor(), 97*getRetinaFactor(), 38*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_restore") as Texture2D);
				GUI.DrawTexture (new Rect (Screen.width - 41*getRetinaFactor(), 2*getRetinaFactor(), 38*getRetinaFactor(), 46*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_xclose") as Texture2D);
				GUI.DrawTexture (new Rect ((Screen.width-230*getRetinaFactor())/2f, Screen.height-108*getRetinaFactor(), 230*getRetinaFactor(), 60*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/btn_buy_en_hd") as Texture2D);
				
				string imageName;
				// Dot i is green when it is the page on show and white otherwise; there are
				// availablePurchases dots in all.
				for (int i=0; i<availablePurchases; i++) {
					if (i == currentPurchaseScreen) {
						imageName = "im_circlegreen_en_hd";
					} else {
						imageName = "im_circlewhite_en_hd";
					}
					// The row is (n-1)*(29r+spacing)+29r wide and centred on the screen, with each
					// dot one step of 29r+spacing to the right of the one before. With r=1,
					// spacing 10 and three dots, the row is 107 wide, so on a 320-wide screen the
					// dots start near x=106.
					GUI.DrawTexture (new Rect(Screen.width/2-((availablePurchases-1)*(29*getRetinaFactor()+inAppDotSpacing)+(29*getRetinaFactor()))/2+i*(29*getRetinaFactor()+inAppDotSpacing),Screen.height-35*getRetinaFactor(),29*getRetinaFactor(),29*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/"+imageName) as Texture2D);
				}
					
			
				// The title fits between the restore button, which ends at 105r, and the close
				// button, which starts 41r from the right edge.
				GUI.Box (new Rect(105*getRetinaFactor(), 0, Screen.width-105*getRetinaFactor()-41*getRetinaFactor(), bannerHeight), refMan.animationsLoader().packList[currentPurchaseScreen-animationsPackOffset].title,"popupStoreTextSmall");
			
				GUI.Box (new Rect (0, bannerHeight+imgHeight, Screen.width, 28*getRetinaFactor()), "Like what you see in the free preview animations?","popupStoreTextSmall");	
				GUI.Box (new Rect (10*getRetinaFactor(), bannerHeight+imgHeight+50*getRetinaFactor(), Screen.width-20*getRetinaFactor(), 200*getRetinaFactor()), animationList,"popupStoreTextLeft");
				
				// The price is taken from currencyStrings by currentPurchaseScreen itself, without
				// the pack offset.
				GUI.Box (new Rect (Screen.width/2-200*getRetinaFactor()/2, Screen.height-165*getRetinaFactor(), 200*getRetinaFactor(), 170*getRetinaFactor()), currencyStrings[currentPurchaseScreen], "popupStoreTextGray");
			} else { // Landscape mode
				bannerHeight = 56*getRetinaFactor();
				bannerTop = Screen.height-bannerHeight;
				int imgHeight;

				// The landscape pack image height depends on retinaDisplay and is still scaled by
				// the retina factor.
				if (retinaDisplay) { // 960x640 -> 768x502 currently
					imgHeight = 197*getRetinaFactor();
				} else { // 480x320 -> 768x502 currently
					imgHeight = 185*getRetinaFactor();
				}

				GUI.DrawTexture(new Rect(0,0,Screen.width,bannerHeight), Resources.Load("in_app_store/universal/bg_tealswatch") as Texture2D);
				GUI.DrawTexture(new Rect(0,bannerHeight,Screen.width,bannerTop),Resources.Load("in_app_store/universal/bg70grayswatch") as Texture2D);

				GUI.DrawTexture(new Rect(0,bannerHeight,Screen.width,330*getRetinaFactor()),Resources.Load("in_app_store/universal/bg_list_stretch") as Texture2D);
				GUI.DrawTexture(new Rect(0,bannerHeight,Screen.width,imgHeight), Resources.Load("in_app_store/iphone/im_pack"+(currentPurchaseScreen+1-animationsPackOffset)+"_en_"+dimensionString+"_land") as Texture2D);
				
				GUI.DrawTexture (new Rect(8*getRetinaFactor(), 10*getRetinaFactor(), 97*getRetinaFactor(), 38*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_restore") as Texture2D);
				GUI.DrawTexture (new Rect (Screen.width - 41*getRetinaFactor(), 2*getRetinaFactor(), 38*getRetinaFactor(), 46*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_xclose") as Texture2D);
				GUI.DrawTexture (new Rect ((Screen.width-230*getRetinaFactor())/2f, Screen.height-108*getRetinaFactor(), 230*getRetinaFactor(), 60*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/btn_buy_en_hd") as Texture2D);
				
				string imageName;
				for (int i=0; i<availablePurchases; i++) {
					if (i == currentPurchaseScreen) {
						imageName = "im_circlegreen_en_hd";
					} else {
						imageName = "im_circlewhite_en_hd";
					}
					GUI.DrawTexture (new Rect(Screen.width/2-((availablePurchases-1)*(29*getRetinaFactor()+inAppDotSpacing)+(29*getRetinaFactor()))/2+i*(29*getRetinaFactor()+inAppDotSpacing),Screen.height-35*getRetinaFactor(),29*getRetinaFactor(),29*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/"+imageName) as Texture2D);
				}
				
				GUI.Box (new Rect(0, 0, Screen.width, bannerHeight), refMan.animationsLoader().packList[currentPurchaseScreen-animationsPackOffset].title,"popupStoreTextSmall");
				
				// This line is held to a 768r-wide band centred on the screen.
				GUI.Box (new Rect((Screen.width-768*getRetinaFactor())/2, bannerHeight+imgHeight, 768*getRetinaFactor(), 28*getRetinaFactor()), "Like what you see in the free preview animations?","popupStoreTextSmall");	
				GUI.Box (new Rect (10*getRetinaFactor(), bannerHeight+imgHeight+37*getRetinaFactor(), Screen.width-20*getRetinaFactor(), 200*getRetinaFactor()), animationList,"popupStoreTextLeft");
				
				GUI.Box (new Rect (Screen.width/2-200*getRetinaFactor()/2, Screen.height-165*getRetinaFactor(), 200*getRetinaFactor(), 170*getRetinaFactor()), currencyStrings[currentPurchaseScreen], "popupStoreTextGray");
			}			
		}
		
		GUI.Label(new Rect(0,0,0,0),"", "whiteBox");	
	}
	
	// Freemium purchase screen for each of the animations in the featured animations pack ($0.99)
	public override void displayInAppPurchaseFreemium () {
		float bannerHeight = 60*getRetinaFactor();
		string imageName;
		string retinaString = "retina";
		string dimensionString = "hd";
		float imgHeight = 230*getRetinaFactor();
		
		// The full-screen white box is drawn whenever the freemium store has not loaded or preview
		// mode is off.
		if (!refMan.externalAssetFunctions().freemiumStoreLoaded || !previewMode)
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height), "", "whiteBox");
		
		if (Screen.height > Screen.width) { // Portrait mode
			
			boxHeight = Screen.height-250*getRetinaFactor();
			boxWidth = Screen.width;
		
			// Camera rects are normalized and measured from the bottom-left. With r=2 and a height
			// of 960, the banner is 120 and boxHeight is 460, so y=380/960 and the height is
			// 579/960. The 3D view then covers the top 579 pixels, banner included.
			refMan.main_VB().getMainCameraObj().camera.rect = new Rect(0,((Screen.height-boxHeight-bannerHeight))/Screen.height,1,((bannerHeight+boxHeight)-1)/Screen.height);
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,bannerHeight), Resources.Load("in_app_store/universal/bg_tealswatch") as Texture2D);
			// The gray area starts 1r above the viewport's lower edge so it overlaps it.
			GUI.DrawTexture(new Rect(0,bannerHeight+boxHeight-1*getRetinaFactor(),Screen.width,Screen.height-boxHeight),Resources.Load("in_app_store/universal/bg70grayswatch") as Texture2D);
			
			GUI.DrawTexture (new Rect(8*getRetinaFactor(), 10*getRetinaFactor(), 97*getRetinaFactor(), 38*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_restore") as Texture2D);
			GUI.DrawTexture (new Rect (Screen.width - 41*getRetinaFactor(), 2*getRetinaFactor(), 38*getRetinaFactor(), 46*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_xclose") as Texture2D);
			GUI.DrawTexture (new Rect ((Screen.width-230*getRetinaFactor())/2f, Screen.height-108*getRetinaFactor(), 230*getRetinaFactor(), 60*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/btn_buy_en_hd") as Texture2D);
			
			for (int i=0; i<availablePurchases; i++) {
				if (i == currentPurchaseScreen) {
					imageName = "im_circlegreen_en_hd";
				} else {
					imageName = "im_circlewhite_en_hd";
				}
				GUI.DrawTexture (new Rect(Screen.width/2-((availablePurchases-1)*(29*getRetinaFactor()+inAppDotSpacing)+(29*getRetinaFactor()))/2+i*(29*getRetinaFactor()+inAppDotSpacing),Screen.height-35*getRetinaFactor(),29*getRetinaFactor(),29*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/"+imageName) as Texture2D);
			}
			
			GUI.DrawTexture(new Rect(20*getRetinaFactor(),270*getRetinaFactor(),93*getRetinaFactor(),302*getRetinaFactor()), Resources.Load("freemium/iphone/image_tryit_en_hd") as Texture2D);
			
			GUI.Box (new Rect (0, 0, Screen.width, bannerHeight), "All Body Systems","popupStoreTextSmall");
			GUI.Box (new Rect (10*getRetinaFactor(), Screen.height-180*getRetinaFactor(), Screen.width-20*getRetinaFactor(), 28*getRetinaFactor()), "Add all 3,600+ anatomical structures throughout the entire body.","popupStoreTextLeft");	
			GUI.Box (new Rect (Screen.width/2-200*getRetinaFactor()/2, Screen.height-165*getRetinaFactor(), 200*getRetinaFactor(), 170*getRetinaFactor()), currencyStrings[currentPurchaseScreen], "popupStoreTextGray");
		} else { // Landscape mode
			boxHeight = Screen.height-bannerHeight;
			// The 3D box is at least 625r wide, or the screen width less 270r if that is larger;
			// the left panel gets what is left. With r=2 and a width of 2048, boxWidth is 1508 and
			// the panel is 540.
			boxWidth = Mathf.Max (625*getRetinaFactor(),Screen.width-270*getRetinaFactor());
			
			// White labels cover the banner strip and the left panel, outside the camera viewport.
			GUI.Label(new Rect(0,0,Screen.width,60*getRetinaFactor()), "", "whiteBox");
			GUI.Label(new Rect(0,60*getRetinaFactor(),Screen.width-boxWidth,Screen.height-60*getRetinaFactor()), "", "whiteBox");
			
			// Sets the viewport from boxWidth and bannerHeight, which puts the 3D view against the
			// right edge, below the banner.
			refMan.main_VB().getMainCameraObj().camera.rect = new Rect(1-boxWidth/Screen.width,0,boxWidth/Screen.width,(Screen.height-bannerHeight)/Screen.height);
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,bannerHeight), Resources.Load("in_app_store/universal/bg_tealswatch") as Texture2D);
			GUI.DrawTexture(new Rect(0,bannerHeight,Screen.width-boxWidth,Screen.height-bannerHeight),Resources.Load("in_app_store/universal/bg70grayswatch") as Texture2D);
			
			GUI.DrawTexture (new Rect(8*getRetinaFactor(), 10*getRetinaFactor(), 97*getRetinaFactor(), 38*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_restore") as Texture2D);
			GUI.DrawTexture (new Rect (Screen.width - 41*getRetinaFactor(), 2*getRetinaFactor(), 38*getRetinaFactor(), 46*getRetinaFactor()), Resources.Load("in_app_store/iphone/btn_xclose") as Texture2D);

			// The buy button's width is the panel width less a 20r margin on each side, but never
			// more than 230r; the next draw centres it in the panel.
			imgHeight = Mathf.Min(Screen.width-boxWidth-40*getRetinaFactor(),imgHeight);
			
			GUI.DrawTexture(new Rect(20*getRetinaFactor() + (Screen.width-boxWidth-40*getRetinaFactor() - imgHeight)/2,Screen.height-108*getRetinaFactor(), imgHeight,60*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/btn_buy_en_hd") as Texture2D);
			
			for (int i=0; i<availablePurchases; i++) {
				if (i == currentPurchaseScreen) {
					imageName = "im_circlegreen_en_hd";
				} else {
					imageName = "im_circlewhite_en_hd";
				}
				// Each dot gets an equal slot across the panel and is centred in it. With a 540
				// panel, r=2 and four dots, each slot is 130 and dot 0 sits at x=10+(130-58)/2=46.
				float widthPer = (Screen.width-boxWidth-10*getRetinaFactor())/availablePurchases;
				GUI.DrawTexture (new Rect(5*getRetinaFactor() + 0 + i*widthPer + (widthPer-29*getRetinaFactor())/2,Screen.height-35*getRetinaFactor(),29*getRetinaFactor(),29*getRetinaFactor()), Resources.Load("in_app_store/"+retinaString+"/"+imageName) as Texture2D);
			}

			// The try-it image sits at the viewport's left edge, flush with the bottom of the
			// screen.
			GUI.DrawTexture(new Rect(Screen.width-boxWidth,Screen.height-302*getRetinaFactor(),93*getRetinaFactor(),302*getRetinaFactor()), Resources.Load("freemium/iphone/image_tryit_en_hd") as Texture2D);
			
			GUI.Box (new Rect (0, 0, Screen.width, bannerHeight), "All Body Systems","popupStoreTextSmall");
			GUI.Box (new Rect (10*getRetinaFactor(), bannerHeight+28*getRetinaFactor(), Screen.width-boxWidth-20*getRetinaFactor(), 28*getRetinaFactor()), "Add all 3,600+ anatomical structures throughout the entire body.","popupStoreTextLeft");	
			GUI.Box (new Rect ((Screen.width-boxWidth)/2-200*getRetinaFactor()/2, Screen.height-165*getRetinaFactor(), 200*getRetinaFactor(), 170*getRetinaFactor()), currencyStrings[currentPurchaseScreen], "popupStoreTextGray");
		}
			
		// Empty component just so we can safely control the scroll wheel.
		GUI.Label(new Rect(0,0,0,0),"", "whiteBox");
		
		// The show, fade and hide buttons appear only while something is selected. Their labels
		// come from uiTextHash, and they are placed from the viewport's left edge,
		// Screen.width-boxWidth.
		if (refMan.selectionFunctions().lastSelectedObject != null) {
			if (GUI.Button (new Rect (Screen.width-boxWidth+20*getRetinaFactor(), 70*getRetinaFactor(), 68*getRetinaFactor(), 34*getRetinaFactor()), refMan.systemLoader().uiTextHash["show"] as string, "previewOutlinedButton")) {
				// Show makes the selection solid before showing it, and fade shows it before
				// making it transparent, so a hidden selection becomes visible either way.
				refMan.guiFunctions().solidSelectedObjects();
				refMan.guiFunctions().showSelectedObjects();
			}
			if (GUI.Button (new Rect (Screen.width-boxWidth+119*getRetinaFactor(), 70*getRetinaFactor(), 68*getRetinaFactor(), 34*getRetinaFactor()), refMan.systemLoader().uiTextHash["fade"] as string, "previewOutlinedButton")) {
				refMan.guiFunctions().showSelectedObjects();
				refMan.guiFunctions().transparentSelectedObjects();
			}
			if (GUI.Button (new Rect (Screen.width-boxWidth+219*getRetinaFactor(), 70*getRetinaFactor(), 68*getRetinaFactor(), 34*getRetinaFactor()), refMan.systemLoader().uiTextHash["hide"] as string, "previewOutlinedButton")) {
				refMan.guiFunctions().hideSelectedObjects();
			}
			
			// Covers all three buttons, from 20r to 287r, which is where the hide button ends
			// (219+68). It is only updated while a selection exists and keeps its last value
			// otherwise.
			controlRect = new Rect(Screen.width-boxWidth+20*getRetinaFactor(), 70*getRetinaFactor(), 267*getRetinaFactor(), 34*getRetinaFactor());
		}
	}
	
	// AlertDialog functions
	
	/// <summary>
	/// Handle events from AlertDisplay to call specialized methods on true clicks from quitting
	/// </summary>
	/// <param name='val'>
	/// Value.
	/// </param>
	public override void AlertButtonClicked(string val) {
		// Any value not matched below is ignored.
		switch (val) {
			case "Ok":
				// "Ok" turns drawing off, frees rotation, stores 0 under _rotationStopped, and
				// removes the text boxes. It then passes the now-false drawFlag to the telestrater
				// and switches it to the marker.
				drawFlag = false;
				toggleAutoRotate(true);
				PlayerPrefs.SetInt("_rotationStopped",0);
				textboxesVisible = false;
				textboxMgr.DestroyTextboxes();
				refMan.telestrater().setActive(drawFlag);
				refMan.telestrater().useMarker();
				break;
			case "Close":
				// Quits the application.
				Application.Quit();
				break;
			case "Return to Atlas":
				showQuickviewMenu();
				toggleButtons("views");
				break;
			case "Store":
				// Going back to screen 0 opens the freemium page when freemium is set.
				currentPurchaseScreen = 0;
				toggleInAppPurchase(true);
				break;
		}
	}
	
	/// <summary>
	/// Gets the current index of the selected animation pack's IAP screen.
	/// </summary>
	/// <returns>
	/// The current purchase screen.
	/// </returns>
	public override int getCurrentPurchaseScreen() {
		return currentPurchaseScreen;
	}
	
	/// <summary>
	/// Passing true lets the device rotate freely. Passing false locks the screen to the device's
	/// current orientation; face-up, face-down or unknown readings leave Screen.orientation as it
	/// is.
	/// </summary>
	public override void toggleAutoRotate(bool val) {
		if (val) {
			Screen.orientation = ScreenOrientation.AutoRotation;
		} else {
			// Restore whatever the device orientation is at the current time
			if (Input.deviceOrientation == DeviceOrientation.Portrait)
				Screen.orientation = ScreenOrientation.Portrait;
			else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
				Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
	
	/// <summary>
	/// Saves a copy of the current camera view into the photos app for the user to share later.
	/// </summary>
	public IEnumerator takeScreenShot () {
		// The flag is set before the wait. The wait ends after the frame has finished rendering,
		// so the capture comes after this frame's drawing.
		tookScreenshot = true;
		yield return new WaitForEndOfFrame();
		saveScreenshot();
		
		// Records in PlayerPrefs that the save has finished.
		PlayerPrefs.SetInt("_saveScreenshotFinished",1);
		yield return null;
	}
}
