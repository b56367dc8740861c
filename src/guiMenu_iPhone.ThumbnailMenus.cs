/*
 * Draws three full-screen, scrollable thumbnail lists with Unity's immediate-mode GUI: the
 * animations of one pack, the quickviews of one body system or the user's saved views, and the
 * quizzes of one system. Each method redraws the whole screen on every GUI pass and shares
 * partial-class state such as scrollPosition, beingDragged, scrollBarFadeTime and menuItemHeight.
 * All three follow the same layout: a header with a centred title, a back button that resets the
 * field selecting that menu, rows of 100 × retina-factor pixels, and a scroll indicator that fades
 * out. While beingDragged is set, rows are drawn as labels rather than buttons, so a scroll
 * gesture never fires a row's click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class guiMenu_iPhone : guiMenu
{

	/// <summary>
	/// Shows pack animationPackIndex, so that index must be a valid position in packList; the back
	/// button sets it to -1. Row i reads animationsList[i + animationPackOffset], so the pack's
	/// pack.count animations must sit in that flat list starting at that offset.
	/// </summary>
	public void displayAnimationsThumbsMenu() {
		
		String folder = "animations/iphone/";
		// Pack numbers in resource names start at 1, so index 0 gives the prefix "anipack1_".
		String packString = "anipack" + (animationPackIndex+1) + "_";
		PackObject pack = refMan.animationsLoader().packList[animationPackIndex];
		String packTitle = pack.title;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0,0,Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		//Center Header
		float headerWidth = GUI.skin.GetStyle("animationsHeader").CalcSize(new GUIContent(packTitle)).x;
		// Centres the title in the strip to the right of the 120 × retina back-button area, at x =
		// 120r + (W − 120r − headerWidth) / 2. For example, with W = 640, r = 2 and a 200 px
		// title, x = 240 + 100 = 340.
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 120 * getRetinaFactor() - headerWidth) / 2, 0, headerWidth, menuItemHeight), packTitle, "animationsHeader");
		
		//Main Menu Button
		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			// Minus one means no pack is selected; this menu must not be drawn again until a pack
			// is chosen.
			animationPackIndex = -1;
		}
		
		//Thumbnail height in pixels
		int height = 100 * getRetinaFactor();
		int gridHeight = 0;
		
		AnimationsObject animation = null;
		
		String thumbPath = string.Empty;
		int i = 0;
		
		Texture2D thumbMap = null;
		int scrollHeight;
		
		// The content rect is one row per animation, so 12 rows at retina factor 2 give 2400 px.
		// scrollHeight keeps this value for the indicator maths below.
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, pack.count * height));
		scrollHeight = (pack.count*height);
		
		for (i = 0; i < pack.count; i++) {
			animation = refMan.animationsLoader().animationsList[i+animationPackOffset];
			
			// Keeps thumbnail numbers at two digits: i = 0 gives "thumb_01" and i = 9 gives
			// "thumb_10".
			if (i >= 9) {
				thumbPath = folder + packString + "thumb_" + (i+1);
			} else {
				thumbPath = folder + packString + "thumb_0" + (i+1);
			}
			
			// The texture is loaded on every frame for every row. If no resource exists at that
			// path, thumbMap is null and the row shows its title only.
			thumbMap = Resources.Load(thumbPath) as Texture2D;
			
			String title = "   " + animation.shortName;
			
			bool flag = false;
			
			// An animation is unlocked when its pack's purchase flag is set, indexed by
			// animation.pack + animationsPackOffset. Otherwise it is unlocked only if it is marked
			// free.
			if(purchasedFlags[animation.pack + animationsPackOffset]){
				flag = true;
			}else{
				flag = animation.free;
			}
			
			if (beingDragged) {
				GUI.Label(new Rect(0, gridHeight, Screen.width, height), new GUIContent(title, thumbMap), "quickviewsThumb");
			} else {
				if (GUI.Button(new Rect(0, gridHeight, Screen.width, height), new GUIContent(title, thumbMap), "quickviewsThumb")) {
					
					// Tapping an unlocked row runs the animation. Tapping a locked one opens the
					// in-app purchase screen for that same purchase index.
					if (flag) {
						animation.OnClick(packTitle, refMan);
					} else {
						currentPurchaseScreen = animation.pack + animationsPackOffset;
						toggleInAppPurchase(true);
					}
				
				}
			}
			
			if (!flag) {
				// The lock badge is min(90r, 144) px square and centred vertically in the row. At
				// r = 2 it is 144 px, placed (200 − 144) / 2 = 28 px below the row's top.
				GUI.DrawTexture(new Rect(10 * getRetinaFactor(), gridHeight + (height - Mathf.Min(90 * getRetinaFactor(), 144))/2, Mathf.Min(90 * getRetinaFactor(), 144), Mathf.Min(90 * getRetinaFactor(), 144)), Resources.Load("animations/thumbs/retina/im_locked_en") as Texture2D);
			}
			
			gridHeight += height;
		}
		
		GUI.EndScrollView();
		
		if (beingDragged) {
			// Resetting the timer during a drag keeps the indicator fully visible. It starts
			// fading again once the drag ends.
			scrollBarFadeTime = 0f;
		}
		
		// The indicator appears only when the content is taller than the viewport, and only for
		// 1.5 s after the last drag. Alpha stays at 1 until 1 s, then falls as 1 − (t − 1) × 2, so
		// t = 1.25 gives 0.5 and t = 1.5 gives 0.
		if (Screen.height - menuItemHeight < scrollHeight && scrollBarFadeTime < 1.5f) {
			Color tempColor = GUI.color;
			if (scrollBarFadeTime > 1f) {
				float tempAlpha = 1 - ((scrollBarFadeTime - 1f) * 2);
				GUI.color = new Color(tempColor.r, tempColor.g, tempColor.b, tempAlpha);
			}
			// The bar's top is menuItemHeight + scrollY × view / content, and its length is view²
			// / content. For example, view = 1000, content = 2400 and scrollY = 700 give an offset
			// of about 292 and a length of about 417.
			GUI.Label(new Rect(Screen.width - 6 * getRetinaFactor(), menuItemHeight + (scrollPosition.y * (Screen.height - menuItemHeight)) / scrollHeight, 5 * getRetinaFactor(), ((Screen.height - menuItemHeight) * (Screen.height - menuItemHeight)) / scrollHeight), "", "scrollBox");
			scrollBarFadeTime += Time.deltaTime;
			// Restores the colour so later GUI drawing is not drawn with the faded alpha.
			GUI.color = tempColor;
		}
		
		GUI.EndGroup();
			
	}
	
	/*
	 * Display a menu at the start and view of the program. Lets user pick a system to view thumbnails.
	 * Associated menu as hideThumbsMenu()
	 */
	public void displayThumbsMenu() {
		
		List<QuickviewObject> systemToShow = null;
		
		String folder = "quickviews_iPhone/thumbnails/";
		bool myLibrary = false;
		String systemLabel = string.Empty;
		string systemName;
		
		// An index one past the end of systemNames selects the user's saved views ("My Views")
		// rather than a named system.
		if (systemSelectionIndex == systemNames.Length)  systemName = "My Views";
		else systemName = systemNames[systemSelectionIndex];
	
		// Each case picks the quickview list and the thumbnail file prefix for the current gender,
		// using "Male_" prefixes for male. Reproductive and Urinary also switch to separate male
		// lists.
		switch (systemName) {
			
		case "Skeletal":
			systemToShow = refMan.quickviewLoader().skeletalViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Skel_";
			else systemLabel = "Skel_";
			break;
		case "Digestive":
			systemToShow = refMan.quickviewLoader().digestiveViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Dig_";
			else systemLabel = "Dig_";
			break;
		case "Circulatory":
			systemToShow = refMan.quickviewLoader().circulatoryViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Circ_";
			else systemLabel = "Circ_";
			break;
		case "Nervous":
			systemToShow = refMan.quickviewLoader().nervousViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Nerve_";
			else systemLabel = "Nerve_";
			break;
		case "Muscular":
			systemToShow = refMan.quickviewLoader().muscularViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Musc_";
			else systemLabel = "Musc_";
			break;
		case "Reproductive":
			
			if (refMan.genderManager().getGender() == "male") {
				systemToShow = refMan.quickviewLoader().maleReproductiveViewlist;
				systemLabel = "Male_Repro_";
			} else {
				systemToShow = refMan.quickviewLoader().reproductiveViewlist;
				systemLabel = "Repro_";
			}
			
			break;
		case "Respiratory":
			systemToShow = refMan.quickviewLoader().respiratoryViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Resp_";
			else systemLabel = "Resp_";
			break;
		case "Urinary":
			
			if (refMan.genderManager().getGender() == "male") {
				systemToShow = refMan.quickviewLoader().maleUrinaryViewlist;
				systemLabel = "Male_Urine_";
			} else {
				systemToShow = refMan.quickviewLoader().urinaryViewlist;
				systemLabel = "Urine_";
			}
			
			break;
		case "Lymphatic":
			systemToShow = refMan.quickviewLoader().lymphaticViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Lymph_";
			else systemLabel = "Lymph_";
			break;
		case "Endocrine":
			systemToShow = refMan.quickviewLoader().endocrineViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Endo_";
			else systemLabel = "Endo_";
			break;
		case "Regional":
			systemToShow = refMan.quickviewLoader().regionalViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Reg_";
			else systemLabel = "Reg_";
			break;
		case "Senses":
			systemToShow = refMan.quickviewLoader().sensesViewlist;
			
			if (refMan.genderManager().getGender() == "male") systemLabel = "Male_Senses_";
			else systemLabel = "Senses_";
			break;
		case "My Views":
			myLibrary = true;
			// The flag makes the thumbnail-loading coroutine start only once. It is cleared again
			// when the library is left, whether through the back button or by picking a view.
			if (!customThumbsLoaded) {
				StartCoroutine(viewSaverReference.loadViewsListThumbs(0));
				customThumbsLoaded = true;
			}
			break;
		}
		
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0,0,Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		//Center the Header
		float headerWidth = GUI.skin.GetStyle("viewsHeader").CalcSize(new GUIContent(systemName)).x;
		// This header is centred at 120r + (W − 312r) / 2 − headerWidth / 2, a different formula
		// from the animations header.
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 312 * getRetinaFactor())/2 - headerWidth/2, 0, headerWidth, menuItemHeight), systemName, "viewsHeader");
		
		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonViews")) {
			// Leaving clears the system selection and edit mode. For the library it also unloads
			// the thumbnails and clears the flag, so the next visit loads them again.
			systemSelectionIndex = -1;	
			editScreensMode = false;
			if (myLibrary) {
				customThumbsLoaded = false;
				viewSaverReference.unloadViewsListThumbs();
				myLibrarySelection = string.Empty;
			}	
		}
		
		if (myLibrary) {
			// The Edit/Done toggle exists only for the library, and its style follows the current
			// mode.
			if (GUI.Button(new Rect(Screen.width - 120 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, editScreensMode ? "menuButtonDone" : "menuButtonEdit")) {
				editScreensMode = !editScreensMode;
			}
		}

		//Thumbnail height in pixels
		int height = 100*getRetinaFactor();
		int gridHeight = 0;
		
		QuickviewObject viewObject = null;
		
		String thumbPath = string.Empty;
		int i = 0;
		
		Texture2D thumbMap = null;
		String viewLabel = null;
		int scrollHeight;
		
		if (myLibrary) {
			
			List<CustomView> customViewList = refMan.quickviewSaver().viewList;
			scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, customViewList.Count * height));
			scrollHeight = (customViewList.Count*height);
			
			for (i = 0; i < customViewList.Count; i++) {
				
				CustomView currentView = customViewList[i];
				
				thumbMap = currentView.thumb;
				viewLabel = "   " + currentView.name;
				
				// In edit mode the row is a plain box. A transparent button over it opens
				// renaming, and a minus button deletes the view.
				if (editScreensMode) {
					
					if (beingDragged) {
						GUI.Box(new Rect(0, gridHeight, Screen.width, height), new GUIContent(viewLabel, thumbMap), "quickviewsThumbEdit");
						GUI.Box(new Rect(6 * getRetinaFactor(), gridHeight + (height-27*getRetinaFactor())/2, 27 * getRetinaFactor(), 27 * getRetinaFactor()), string.Empty, "menuMinus");
					} else {
						
						GUI.Box(new Rect(0, gridHeight, Screen.width, height), new GUIContent(viewLabel, thumbMap), "quickviewsThumbEdit");
						
						// The rename hit area starts 50r from the left, which leaves the minus
						// button at x = 6r (27r wide) clickable on its own.
						if(GUI.Button(new Rect(50 * getRetinaFactor(), gridHeight, Screen.width - 50 * getRetinaFactor(), height), string.Empty, "noBG")){
							
							kbIsRenaming = true;
							// Opens the on-screen keyboard prefilled with the trimmed name, and
							// records the target index and old name in fields for the rename.
							keyboard = TouchScreenKeyboard.Open(viewLabel.Trim(), TouchScreenKeyboardType.Default, false, false, false, false, refMan.systemLoader().uiTextHash["enter_name_view"] as String);
							
							renameScreensTarget = i;
							previousNameString = viewLabel.Trim();
						}
						
						if (GUI.Button(new Rect(6 * getRetinaFactor(), gridHeight + (height-27*getRetinaFactor())/2, 27 * getRetinaFactor(), 27 * getRetinaFactor()), string.Empty, "menuMinus")) {
							
							viewSaverReference.removeView(i);
							
							// After removeView(i), decrementing makes the loop's i++ revisit the
							// same index. That index holds the next view if the list has shrunk by
							// one.
							i--;
						}
						
					}
					
				} else {
					if (beingDragged) {
						GUI.Label(new Rect(0, gridHeight, Screen.width, height), new GUIContent(viewLabel, thumbMap), "quickviewsThumb");
					} else {
						if (GUI.Button(new Rect(0, gridHeight, Screen.width, height), new GUIContent(viewLabel, thumbMap), "quickviewsThumb")) {
							
							// The model is first switched to the gender the view was saved with. A
							// view with any other gender value leaves the current gender
							// unchanged.
							if(refMan.genderManager().getGender() != "female" && currentView.gender == "female"){
								refMan.genderManager().switchToFemaleViews();
							}else if(refMan.genderManager().getGender() != "male" && currentView.gender == "male"){
								refMan.genderManager().switchToMaleViews();
							}
							
							homeFlag = false;
							// Saved views always use a scale of 848, whereas built-in quickviews
							// use their own originalSize.
							quickviewsScale = 848;
							quickviewsTimeline = currentView.timeline;
							
							lastQuickviewsSelection = quickviewsSelection;
							quickviewsSelection = string.Empty;
							
							runCustomView(currentView);
							
							hasViewBeenSelected = true;
							
							quickviewsFlag = false;
							
							notecardFlag = false;
							myLibrarySelection = string.Empty;
							
							// Picking a view leaves the library, so its thumbnails are unloaded
							// and the loaded flag is cleared.
							customThumbsLoaded = false;
							viewSaverReference.unloadViewsListThumbs();
							
						}
					}
				}
				
				gridHeight += height;
			}
		} else {
			
			// When not purchased, rows whose indices are in skeletalHiddenViews are left out of
			// the height. For example, 20 views with 3 hidden give 17 rows.
			scrollHeight = purchased ? (systemToShow.Count * height) : (systemToShow.Count - skeletalHiddenViews.Count) * height;
			scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, scrollHeight));
			
			
			for (i = 0; i < systemToShow.Count; i++) {
				
				// Skipped rows do not advance gridHeight, so the rows after them close the gap.
				if(!purchased && skeletalHiddenViews.Contains(i)){
					continue;
				}
				
				viewObject = systemToShow[i];
				
				if (i >= 9) thumbPath = folder + systemLabel + "thumb_" + (i+1);
				else thumbPath = folder + systemLabel + "thumb_0" + (i+1);
				
				thumbMap = Resources.Load(thumbPath) as Texture2D;
				//If we have not found a gender-specific thumbnail, try looking for a generic one
				if(thumbMap == null){
					thumbPath = thumbPath.Replace("Male_", string.Empty);
					thumbMap = Resources.Load(thumbPath) as Texture2D;
				}
				
				//Strips the identifier from the front of the name (i.e. S: in the skeletal system)
				viewLabel = "   " + (freemium && !purchased ? viewObject.shortName.Substring(viewObject.shortName.IndexOf(" ") + 1) : viewObject.shortName.ToString());
				
				if (beingDragged) {
					
					GUI.Label(new Rect(0, gridHeight, Screen.width, height), new GUIContent(viewLabel, thumbMap), "quickviewsThumb");
				} else {
					//Make sure valid scaling values are grabbed here.
					if (GUI.Button(new Rect(0, gridHeight, Screen.width, height), new GUIContent(viewLabel, thumbMap), "quickviewsThumb")) {
						
						homeFlag = false;
						quickviewsScale = viewObject.originalSize;
						quickviewsTimeline = viewObject.timeline;
						
						lastQuickviewsSelection = quickviewsSelection;
						quickviewsSelection = string.Empty;
						refMan.quickviewLoader().lastQuickviewsSelection = lastQuickviewsSelection;
						refMan.quickviewLoader().quickviewsFullName = viewObject.fullName;
						
						hasViewBeenSelected = true;
						quickviewsFlag = false;
						sceneToLoad = viewObject.scene;
						
						// A view that needs a different extra scene first destroys the current
						// extra scenes. An empty scene name runs the view's timeline directly;
						// otherwise the scene is loaded along with the view.
						if(currExtraScene != sceneToLoad){
							destroyExtraScenes();
							currExtraScene = sceneToLoad;
							if(currExtraScene != string.Empty){
								loadExtraScene(currExtraScene,viewObject);
							}else{
								refMan.quickviewLoader().executeIPhoneView(viewObject.timeline);
							}
						}else{
							Debug.Log("Nothing needs to be loaded 2!");
							refMan.quickviewLoader().executeIPhoneView(viewObject.timeline);
						}
						// Every built-in view selection is recorded in history by its timeline.
						refMan.historyManager().recordState(viewObject.timeline);
					}
				}
			
				gridHeight += height;
			}
		}
		
		GUI.EndScrollView();
		
		if (beingDragged) {
			scrollBarFadeTime = 0f;
		}
		
		if (Screen.height - menuItemHeight < scrollHeight && scrollBarFadeTime < 1.5f) {
			Color tempColor = GUI.color;
			if (scrollBarFadeTime > 1f) {
				float tempAlpha = 1 - ((scrollBarFadeTime - 1f) * 2);
				GUI.color = new Color(tempColor.r, tempColor.g, tempColor.b, tempAlpha);
			}
			GUI.Label(new Rect(Screen.width - 6 * getRetinaFactor(), menuItemHeight + (scrollPosition.y * (Screen.height - menuItemHeight)) / scrollHeight, 5 * getRetinaFactor(), ((Screen.height - menuItemHeight) * (Screen.height - menuItemHeight)) / scrollHeight), "", "scrollBox");

			scrollBarFadeTime += Time.deltaTime;
			GUI.color = tempColor;
		}

		GUI.EndGroup();



	}
	
	public void displayQuizThumbsMenu() {
		
		List<Quiz> systemToShow = null;
		
		String folder = "quiz/iphone/";
		// The quiz thumbnail prefix uses the lowercased system name, so "Skeletal" gives
		// "Quiz_skeletal_".
		String systemLabel = "Quiz_" + quizSystemName.ToLower() + "_";
		String systemName = quizSystemName;
		
		// Matching is case-insensitive and covers eight systems.
		switch (quizSystemName.ToLower()) {
			
		case "skeletal":
			systemToShow = refMan.quizManager().skeletalQuizViews;
			break;
		case "digestive":
			systemToShow = refMan.quizManager().digestiveQuizViews;
			break;
		case "circulatory":
			systemToShow = refMan.quizManager().circulatoryQuizViews;
			break;
		case "nervous":
			systemToShow = refMan.quizManager().nervousQuizViews;
			break;
		case "muscular":
			systemToShow = refMan.quizManager().muscularQuizViews;
			break;
		case "reproductive":
			systemToShow = refMan.quizManager().reproductiveQuizViews;
			break;
		case "respiratory":
			systemToShow = refMan.quizManager().respiratoryQuizViews;
			break;
		case "urinary":
			systemToShow = refMan.quizManager().urinaryQuizViews;
			break;
		}
		
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		//Center the Header
		float headerWidth = GUI.skin.GetStyle("viewsHeader").CalcSize(new GUIContent(systemName)).x;
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 312 * getRetinaFactor())/2 - headerWidth/2, 0, headerWidth, menuItemHeight), systemName, "viewsHeader");
		
		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonQuizzes")) {
			// An empty name deselects the quiz system and leaves this menu.
			quizSystemName = string.Empty;
		}
		
		//Thumbnail height in pixels
		int height = 100*getRetinaFactor();
		int gridHeight = 0;
		
		Quiz quiz = null;
		
		String thumbPath = string.Empty;
		int i = 0;
		
		Texture2D thumbMap = null;
		String quizLabel = null;
		int scrollHeight;
		
		
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, systemToShow.Count * height));
		scrollHeight = (systemToShow.Count*height);
		
		
		for (i = 0; i < systemToShow.Count; i++) {
			
			quiz = systemToShow[i];
			
			if (i >= 9) thumbPath = folder + systemLabel + "thumb_" + (i+1);
			else thumbPath = folder + systemLabel + "thumb_0" + (i+1);
			
			thumbMap = Resources.Load(thumbPath) as Texture2D;
			
			quizLabel = "   " + quiz.shortName.ToString();
			
			if (beingDragged) {
				GUI.Label(new Rect(0, gridHeight, Screen.width, height), new GUIContent(quizLabel, thumbMap), "quickviewsThumb");
			
			} else {
				if (GUI.Button(new Rect(0, gridHeight, Screen.width, height), new GUIContent(quizLabel, thumbMap), "quickviewsThumb")) {
							
					String preQuizSystemName = quizSystemName.ToLower();
					// A quiz marked "male" switches to male views if needed, and a quiz with any
					// other gender value switches to female views.
					if(systemToShow[i].gender == "male"){
						if(refMan.genderManager().getGender() != "male"){
							refMan.genderManager().switchToMaleViews();
						}
					}else if(refMan.genderManager().getGender() != "female"){
						refMan.genderManager().switchToFemaleViews();
					}
						
					
					// The lowercased system name is stored as both the last quiz chosen and
					// lastQuickviewsSelection.
					setLastQuizChosen(preQuizSystemName);
					
					refMan.quizManager().quizFullName = systemToShow[i].fullName;
					
					quickviewsSelection = string.Empty;
					lastQuickviewsSelection = preQuizSystemName;
					hasViewBeenSelected = true;
					quickviewsFlag = false;
					hasQuizBeenChosen = true;
					
					// The quiz starts only after all selection state and the quiz's full name have
					// been set.
					refMan.quizManager().startQuiz(systemToShow[i]);
				}
			}

			gridHeight += height;
		}
		
		GUI.EndScrollView();
		
		if (beingDragged) {
			scrollBarFadeTime = 0f;
		}
		
		if (Screen.height - menuItemHeight < scrollHeight && scrollBarFadeTime < 1.5f) {
			Color tempColor = GUI.color;
			if (scrollBarFadeTime > 1f) {
				float tempAlpha = 1 - ((scrollBarFadeTime - 1f) * 2);
				GUI.color = new Color(tempColor.r, tempColor.g, tempColor.b, tempAlpha);
			}
			GUI.Label(new Rect(Screen.width - 6 * getRetinaFactor(), menuItemHeight + (scrollPosition.y * (Screen.height - menuItemHeight)) / scrollHeight, 5 * getRetinaFactor(), ((Screen.height - menuItemHeight) * (Screen.height - menuItemHeight)) / scrollHeight), "", "scrollBox");

			scrollBarFadeTime += Time.deltaTime;
			GUI.color = tempColor;
		}
		
		GUI.EndGroup();
		
	}
}
