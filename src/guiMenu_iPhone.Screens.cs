using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// The phone menu's screens and checks that OnGUI and Update call: the licence, the home screen, the menus of
// views, quizzes, animations and My Library, the More menu and its screens, the popups, the breadcrumb and the search.
public partial class guiMenu_iPhone : guiMenu
{
	// ------------ Screen and PlayerPrefs (Update) ---------------

	// The menu is laid out on a standard screen whose short side is 320 points times the retina factor; transformMat
	// scales it to the real screen. The search list, the draw bar and the number of results a page follow the screen.
	public virtual void adjustScreenScaling()
	{
		float scale = Mathf.Min(Screen.width, Screen.height) / (320f * getRetinaFactor());
		standardWidth = Screen.width / scale;
		standardHeight = Screen.height / scale;
		scaleRatioX = Screen.width / standardWidth;
		scaleRatioY = Screen.height / standardHeight;
		transformMat = Matrix4x4.identity;
		transformMat.m00 = scaleRatioX;
		transformMat.m11 = scaleRatioY;

		resultsPerPage = Mathf.Floor((standardHeight - topBarHeight - bottomBarHeight) / searchItemHeight) - 1;
		searchResultsWidth = Screen.width - 2;
		calcedSearchHeight = 0;
		drawRect = new Rect(0, topBarHeight, standardWidth, 50 * getRetinaFactor());
	}

	// What the store and the device keep: the full body bought, each pack bought (IAPProductManager), being bought or
	// downloaded, and its price (the one IAPProductManager keeps in PlayerPrefs)
	public virtual void checkPlayerPrefs()
	{
		if (freemium && !purchased && PlayerPrefs.GetInt("_fullBodyPurchased") >= 1) {
			purchased = true;
			purchasedFlags[0] = true;
			PlayerPrefs.SetInt("_vb_purchased", 1);
		}

		for (int i = 0; i < purchasedStrings.Length; i++) {
			if (IAPProductManager.instance.GetPurchased(1, i) && !purchasedFlags[i])
				purchasedFlags[i] = true;

			if (freemium)
				currencyStrings[i] = PlayerPrefs.GetString("_currencyString" + i);
			else
				currencyStrings[i] = PlayerPrefs.GetString("_currencyString" + IAPProductManager.instance.GetPurchaseID(1, i));

			if (currencyStrings[i] == string.Empty)
				currencyStrings[i] = "BUY";

			if (PlayerPrefs.GetInt(purchasingStrings[i]) == 3 || downloadProgress[i] < 0)
				currencyStrings[i] = "DOWNLOAD";
			else if (PlayerPrefs.GetInt(purchasingStrings[i]) >= 1)
				currencyStrings[i] = "DOWNLOADING";
			else if (purchasedFlags[i])
				currencyStrings[i] = "PURCHASED";
			else if (downloadProgress[i] > 0 && downloadProgress[i] < 1)
				currencyStrings[i] = "DOWNLOADING";

			downloadIDs[i] = PlayerPrefs.GetString("_downloadID" + i);
			downloadProgress[i] = PlayerPrefs.GetFloat("_downloadProgress" + i);
		}
	}

	// ------------ The licence and the home screen ---------------

	// The licence over the whole screen until it is accepted; "_eula_read" remembers the acceptance, declining quits
	public virtual void displayEula()
	{
		GUI.skin = vbSkin;
		TextAsset eula = Resources.Load("text/" + refMan.systemLoader().currentLanguage + "/eula") as TextAsset;
		float margin = 10 * getRetinaFactor();
		float titleHeight = 40 * getRetinaFactor();
		float buttonHeight = 50 * getRetinaFactor();

		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "whiteBox");
		GUI.Label(new Rect(margin, margin, Screen.width - margin * 2, titleHeight), "End User License Agreement", "eulaTitle");

		Rect textRect = new Rect(margin, margin * 2 + titleHeight, Screen.width - margin * 2, Screen.height - titleHeight - buttonHeight - margin * 4);
		string text = eula.text.Trim();
		float textHeight = GUI.skin.GetStyle("eulaText").CalcHeight(new GUIContent(text), textRect.width);
		scrollPosition = GUI.BeginScrollView(textRect, scrollPosition, new Rect(0, 0, textRect.width, textHeight));
		GUI.Label(new Rect(0, 0, textRect.width, textHeight), text, "eulaText");
		GUI.EndScrollView();

		float buttonWidth = (Screen.width - margin * 3) / 2;
		if (GUI.Button(new Rect(margin, Screen.height - buttonHeight - margin, buttonWidth, buttonHeight), "Decline", "eulaButton"))
			Application.Quit();
		if (GUI.Button(new Rect(margin * 2 + buttonWidth, Screen.height - buttonHeight - margin, buttonWidth, buttonHeight), "Accept", "eulaButton")) {
			PlayerPrefs.SetInt("_eula_read", 1);
			showingEULA = false;
			scrollPosition = Vector2.zero;
		}
	}

	// The home screen: where to go in the atlas, over the home picture, and the advertised full atlas (its link is
	// opened once leavingAppDisplay is answered)
	public virtual void drawHomescreen()
	{
		if (!refMan.externalAssetFunctions().otherProductsLoaded)
			StartCoroutine(refMan.externalAssetFunctions().loadOtherProductsAssets());

		// a popup over the home screen (leavingAppDisplay, the store's) takes the touch
		if (isPopupDisplayed())
			GUI.enabled = false;

		bool portrait = Screen.height > Screen.width;
		GUI.DrawTexture(new Rect(0, 0, standardWidth, standardHeight), Resources.Load(portrait ? "home/global/bg_port_phone" : "home/global/bg_land_phone") as Texture2D);
		float imageScale = Mathf.Max(1f, portrait ? (Screen.height / 480f) : (Screen.height / 320f));
		GUI.DrawTexture(new Rect(standardWidth - (180 * imageScale + 10), 10, 180 * imageScale, 26 * imageScale), Resources.Load("home_iPhone/logo_header_phone_en_white") as Texture2D);

		string[] entries = new string[] {"Atlas", "Views", "Quizzes", "Animations", "My Library", "Other Apps"};
		float buttonWidth = 200 * getRetinaFactor();
		float buttonHeight = 34 * getRetinaFactor();
		float spacing = 6 * getRetinaFactor();
		float top = 26 * imageScale + 20;
		for (int i = 0; i < entries.Length; i++) {
			if (GUI.Button(new Rect(20 * getRetinaFactor(), top + i * (buttonHeight + spacing), buttonWidth, buttonHeight), entries[i], "homeButton")) {
				if (entries[i] == "Atlas") {
					leaveHomeScreen();
				} else if (entries[i] == "Views") {
					quickviewsFlag = true;
					systemSelectionIndex = -1;
				} else if (entries[i] == "Quizzes") {
					leaveHomeScreen();
					enterQuizMenuMode();
					quizSystemName = string.Empty;
				} else if (entries[i] == "Animations") {
					PlayerPrefs.SetInt("_gui_buttonPress_animations", 1);
					PlayerPrefs.SetInt("_launchAnimationsFromBar", 0);
					animationPackIndex = -1;
				} else if (entries[i] == "My Library") {
					notecardFlag = true;
					myLibrarySelection = string.Empty;
				} else {
					storeFlag = true;
					StartCoroutine(refMan.externalAssetFunctions().loadStoreAssets());
				}
				scrollPosition = Vector2.zero;
			}
		}

		Texture2D ad;
		if (freemium && !purchased)
			ad = portrait ? refMan.externalAssetFunctions().adForAtlasFreemiumTexturePortrait : refMan.externalAssetFunctions().adForAtlasFreemiumTextureLandscape;
		else
			ad = portrait ? refMan.externalAssetFunctions().adForAtlasTexturePortrait : refMan.externalAssetFunctions().adForAtlasTextureLandscape;
		if (ad != null) {
			Rect adRect;
			if (portrait)
				adRect = new Rect(20 * getRetinaFactor(), top + entries.Length * (buttonHeight + spacing), standardWidth - 40 * getRetinaFactor(), standardHeight - top - entries.Length * (buttonHeight + spacing) - 20 * getRetinaFactor());
			else
				adRect = new Rect(40 * getRetinaFactor() + buttonWidth, top, standardWidth - buttonWidth - 60 * getRetinaFactor(), standardHeight - top - 20 * getRetinaFactor());
			if (GUI.Button(adRect, ad, "noBG") && refMan.externalAssetFunctions().adForAtlasLink != null)
				askingToLeaveApp = true;
		}
		GUI.enabled = true;
	}

	// ------------ The menus ---------------

	// Opens the views menu and draws it: the systems (and "My Views"), then the chosen system's views (displayThumbsMenu)
	public virtual void showQuickviewMenu()
	{
		quickviewsFlag = true;
		if (systemSelectionIndex != -1) {
			displayThumbsMenu();
			return;
		}
		if (lateUpdateView == -1)
			quickviewsSelection = string.Empty;

		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), "Views", "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			if (hasViewBeenSelected) {
				quickviewsFlag = false;
				toggleControls(true);
				toggleHeader(true);
			} else {
				toggleButtons("home");
			}
		}

		int count = systemNames.Length + 1;
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, menuItemHeight * count));
		for (int i = 0; i < count; i++) {
			string system = (i < systemNames.Length) ? systemNames[i] : "My Views";
			Rect row = new Rect(0, i * menuItemHeight, Screen.width, menuItemHeight);
			if (beingDragged) {
				GUI.Label(row, system, "menuItemLarge");
			} else if (GUI.Button(row, system, "menuItemLarge")) {
				lateUpdateView = i;
				quickviewsSelection = (i < systemNames.Length) ? system.ToLower() : "custom";
				scrollPosition = Vector2.zero;
			}
		}
		GUI.EndScrollView();
		GUI.EndGroup();
	}

	// Opens the quizzes menu and draws it: the systems that have quizzes, then the chosen system's (displayQuizThumbsMenu)
	public virtual void showQuizMenu()
	{
		quickviewsFlag = true;
		isQuizModeActive = true;
		if (quizSystemName != string.Empty) {
			displayQuizThumbsMenu();
			return;
		}

		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), "Quizzes", "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			isQuizModeActive = false;
			toggleButtons("home");
		}

		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, menuItemHeight * quizzesSections.Length));
		for (int i = 0; i < quizzesSections.Length; i++) {
			string system = quizzesSections[i].Substring(0, 1).ToUpper() + quizzesSections[i].Substring(1);
			Rect row = new Rect(0, i * menuItemHeight, Screen.width, menuItemHeight);
			if (beingDragged) {
				GUI.Label(row, system, "menuItemLarge");
			} else if (GUI.Button(row, system, "menuItemLarge")) {
				quizSystemName = system;
				scrollPosition = Vector2.zero;
			}
		}
		GUI.EndScrollView();
		GUI.EndGroup();
	}

	// Opens the animations menu and draws it: the packs, then the chosen pack's movies (displayAnimationsThumbsMenu)
	public virtual void showAnimationsMenu()
	{
		if (PlayerPrefs.GetInt("_gui_buttonPress_animations") != 1)
			PlayerPrefs.SetInt("_gui_buttonPress_animations", 1);
		// a popup over the menu (the store's answer) takes the touch
		if (isPopupDisplayed())
			GUI.enabled = false;
		if (animationPackIndex != -1) {
			displayAnimationsThumbsMenu();
			return;
		}

		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), "Animations", "animationsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			PlayerPrefs.SetInt("_gui_buttonPress_animations", 0);
			scrollPosition = Vector2.zero;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		int packCount = refMan.animationsLoader().packList.Count;
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, menuItemHeight * packCount));
		int offset = 0;
		for (int i = 0; i < packCount; i++) {
			PackObject pack = refMan.animationsLoader().packList[i];
			Rect row = new Rect(0, i * menuItemHeight, Screen.width, menuItemHeight);
			if (beingDragged) {
				GUI.Label(row, pack.title, "menuItemLarge");
			} else if (GUI.Button(row, pack.title, "menuItemLarge")) {
				animationPackIndex = i;
				animationPackOffset = offset;
				scrollPosition = Vector2.zero;
			}
			offset += pack.count;
		}
		GUI.EndScrollView();
		GUI.EndGroup();
	}

	// Opens My Library and draws it: the saved views (displayThumbsMenu's "My Views") and the saved notecards, a
	// notecard over the whole screen once chosen (drawNotecardScreen)
	public virtual void showMyLibraryMenu()
	{
		notecardFlag = true;
		if (currNotecardTex != null) {
			drawNotecardScreen();
			return;
		}
		if (myLibrarySelection == "My Views") {
			systemSelectionIndex = systemNames.Length;
			displayThumbsMenu();
			return;
		}

		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), myLibrarySelection == string.Empty ? "My Library" : myLibrarySelection, "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			if (myLibrarySelection != string.Empty) {
				refMan.notecardSaver().unloadNotecardThumbs();
				myLibrarySelection = string.Empty;
			} else {
				notecardFlag = false;
			}
			scrollPosition = Vector2.zero;
		}

		if (myLibrarySelection == string.Empty) {
			string[] sections = new string[] {"My Views", "My Notecards"};
			for (int i = 0; i < sections.Length; i++) {
				if (GUI.Button(new Rect(0, menuItemHeight * (i + 1), Screen.width, menuItemHeight), sections[i], "menuItemLarge")) {
					myLibrarySelection = sections[i];
					if (sections[i] == "My Notecards")
						refMan.notecardSaver().loadNotecardThumbs();
					scrollPosition = Vector2.zero;
				}
			}
		} else {
			if (GUI.Button(new Rect(Screen.width - 120 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, editingNotecards ? "menuButtonDone" : "menuButtonEdit"))
				editingNotecards = !editingNotecards;
			List<CustomNotecard> notecards = refMan.notecardSaver().notecardList;
			int height = 100 * getRetinaFactor();
			if (notecards.Count == 0)
				GUI.Label(new Rect(0, menuItemHeight, Screen.width, height), "Use Create Notecard in More to create and save notecards.", "noViewsText");
			scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, notecards.Count * height));
			for (int i = 0; i < notecards.Count; i++) {
				GUIContent content = new GUIContent("   " + notecards[i].actualName, notecards[i].thumb);
				if (beingDragged) {
					GUI.Label(new Rect(0, i * height, Screen.width, height), content, "quickviewsThumb");
				} else if (editingNotecards) {
					// as My Views' edit mode: a tap renames (Update takes the keyboard's name), the minus deletes
					GUI.Box(new Rect(0, i * height, Screen.width, height), content, "quickviewsThumbEdit");
					if (GUI.Button(new Rect(50 * getRetinaFactor(), i * height, Screen.width - 50 * getRetinaFactor(), height), string.Empty, "noBG")) {
						keyboard = TouchScreenKeyboard.Open(notecards[i].actualName, TouchScreenKeyboardType.Default, false, false, false, false, "Type the notecard title here.");
						editNotecardIndex = i;
						editNotecardTitle = true;
					}
					if (GUI.Button(new Rect(6 * getRetinaFactor(), i * height + (height - 27 * getRetinaFactor()) / 2, 27 * getRetinaFactor(), 27 * getRetinaFactor()), string.Empty, "menuMinus"))
						refMan.notecardSaver().removeNotecard(i);
				} else if (GUI.Button(new Rect(0, i * height, Screen.width, height), content, "quickviewsThumb")) {
					currNotecard = notecards[i];
					currNotecardTex = refMan.notecardSaver().loadNotecardImage(currNotecard);
					refMan.notecardSaver().unloadNotecardThumbs();
				}
			}
			GUI.EndScrollView();
		}
		GUI.EndGroup();
	}

	// The definition of the selected structure (Tools' Define)
	public virtual void displayDefinition(int windowID)
	{
		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), "Definition", "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			definitionFlag = false;
			toggleControls(true);
			scrollPosition = Vector2.zero;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		float margin = 10 * getRetinaFactor();
		float width = Screen.width - margin * 2;
		GameObject selected = refMan.selectionFunctions().lastSelectedObject;
		if (selected == null) {
			GUI.Label(new Rect(margin, menuItemHeight + margin, width, menuItemHeight), "Select a structure to read its definition.", "definitionText");
		} else {
			string id = refMan.utilityFunctions().getID(selected);
			string title = refMan.systemLoader().structureNameHash[id] as string;
			if (title == null)
				title = selected.name.Substring(0, selected.name.IndexOf("~") != -1 ? selected.name.IndexOf("~") : selected.name.Length);
			string latin = refMan.systemLoader().latinHash[id] as string;
			string definition = refMan.systemLoader().readDefinition(id);

			float titleHeight = GUI.skin.GetStyle("definitionTitle").CalcHeight(new GUIContent(title), width);
			float latinHeight = latin != null ? GUI.skin.GetStyle("definitionLatin").CalcHeight(new GUIContent(latin), width) : 0;
			float textHeight = GUI.skin.GetStyle("definitionText").CalcHeight(new GUIContent(definition), width);
			scrollPosition = GUI.BeginScrollView(new Rect(margin, menuItemHeight + margin, width, Screen.height - menuItemHeight - margin * 2), scrollPosition, new Rect(0, 0, width, titleHeight + latinHeight + textHeight + margin));
			GUI.Label(new Rect(0, 0, width, titleHeight), title, "definitionTitle");
			if (latin != null)
				GUI.Label(new Rect(0, titleHeight, width, latinHeight), latin, "definitionLatin");
			GUI.Label(new Rect(0, titleHeight + latinHeight + margin, width, textHeight), definition, "definitionText");
			GUI.EndScrollView();
		}
		GUI.EndGroup();
	}

	// Help (More): its topics (text/<language>/help_iphone), then the chosen one's text (activeHelpTab)
	public virtual void displayHelp()
	{
		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), activeHelpTab == string.Empty ? "Help" : activeHelpTab, "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			if (activeHelpTab != string.Empty) {
				activeHelpTab = string.Empty;
			} else {
				helpFlag = false;
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
			scrollPosition = Vector2.zero;
		}

		XmlDocument help = new XmlDocument();
		help.LoadXml((Resources.Load("text/" + refMan.systemLoader().currentLanguage + "/help_iphone") as TextAsset).text);
		XmlNodeList topics = help.DocumentElement.SelectNodes("topic");
		if (activeHelpTab == string.Empty) {
			scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, menuItemHeight * topics.Count));
			for (int i = 0; i < topics.Count; i++) {
				string title = ((XmlElement)topics[i]).GetAttribute("title");
				if (beingDragged) {
					GUI.Label(new Rect(0, i * menuItemHeight, Screen.width, menuItemHeight), title, "menuItemLarge");
				} else if (GUI.Button(new Rect(0, i * menuItemHeight, Screen.width, menuItemHeight), title, "menuItemLarge")) {
					activeHelpTab = title;
					scrollPosition = Vector2.zero;
				}
			}
			GUI.EndScrollView();
		} else {
			float margin = 10 * getRetinaFactor();
			float width = Screen.width - margin * 2;
			for (int i = 0; i < topics.Count; i++) {
				if (((XmlElement)topics[i]).GetAttribute("title") != activeHelpTab)
					continue;
				string text = topics[i].InnerText.Trim();
				float textHeight = GUI.skin.GetStyle("helpText").CalcHeight(new GUIContent(text), width);
				scrollPosition = GUI.BeginScrollView(new Rect(margin, menuItemHeight + margin, width, Screen.height - menuItemHeight - margin * 2), scrollPosition, new Rect(0, 0, width, textHeight));
				GUI.Label(new Rect(0, 0, width, textHeight), text, "helpText");
				GUI.EndScrollView();
			}
		}
		GUI.EndGroup();
	}

	// The More menu (the bottom bar's More): search, systems, saving the view, notecards, sharing, other apps, contact and help
	public virtual void displayMore()
	{
		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), "More", "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			moreFlag = false;
			toggleControls(true);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		string[] items = new string[] {"Search", "Systems", "Save View", "Create Notecard", "My Library", "Share", "Other Apps", "Contact Us", "Help"};
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, menuItemHeight * items.Length));
		for (int i = 0; i < items.Length; i++) {
			Rect row = new Rect(0, i * menuItemHeight, Screen.width, menuItemHeight);
			if (beingDragged) {
				GUI.Label(row, items[i], "menuItemLarge");
				continue;
			}
			if (!GUI.Button(row, items[i], "menuItemLarge"))
				continue;

			if (items[i] == "Search") {
				moreFlag = false;
				searchFlag = true;
			} else if (items[i] == "Systems") {
				moreFlag = false;
				addSystemsFlag = true;
			} else if (items[i] == "Save View") {
				moreFlag = false;
				kbIsScreening = true;
				keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, refMan.systemLoader().uiTextHash["enter_name_view"] as string);
			} else if (items[i] == "Create Notecard") {
				moreFlag = false;
				drawFlag = true;
				toggleAutoRotate(false);
				PlayerPrefs.SetInt("_rotationStopped", 1);
				textboxesVisible = true;
				refMan.telestrater().setActive(drawFlag);
			} else if (items[i] == "My Library") {
				moreFlag = false;
				notecardFlag = true;
				myLibrarySelection = string.Empty;
			} else if (items[i] == "Share") {
				shareFlag = true;
			} else if (items[i] == "Other Apps") {
				storeFlag = true;
				StartCoroutine(refMan.externalAssetFunctions().loadStoreAssets());
			} else if (items[i] == "Contact Us") {
				contactUsFlag = true;
			} else {
				helpFlag = true;
				activeHelpTab = string.Empty;
			}
			scrollPosition = Vector2.zero;
		}
		GUI.EndScrollView();
		GUI.EndGroup();
	}

	// Share (More): the screenshot saved to the photos, or e-mailed, alone or with a link to the view
	public virtual void displayShareMenu()
	{
		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), "Share", "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack"))
			shareFlag = false;

		if (GUI.Button(new Rect(0, menuItemHeight, Screen.width, menuItemHeight), "Save Screenshot to Photos", "menuItemLarge")) {
			moreFlag = false;
			shareFlag = false;
			PlayerPrefs.SetString("_saveScreenString", "Screen Shot");
			StartCoroutine(takeScreenShot());
		}
		if (GUI.Button(new Rect(0, menuItemHeight * 2, Screen.width, menuItemHeight), "Email Screenshot", "menuItemLarge")) {
			moreFlag = false;
			shareFlag = false;
			StartCoroutine(emailScreenshot(false));
		}
		if (GUI.Button(new Rect(0, menuItemHeight * 3, Screen.width, menuItemHeight), "Email Screenshot with Link", "menuItemLarge")) {
			moreFlag = false;
			shareFlag = false;
			StartCoroutine(emailScreenshot(true));
		}
		GUI.EndGroup();
	}

	// The systems of the body over the whole screen, each shown or hidden (the phone's Systems window)
	public virtual void displayAddSystemsWindow()
	{
		GUI.skin = menuSkin;
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120 * getRetinaFactor(), menuItemHeight), "Systems", "viewsHeader");

		if (GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) {
			addSystemsFlag = false;
			scrollPosition = Vector2.zero;
		}

		// the body's systems: the children of its "component" (as guiMenu's Systems popup lists them)
		if (systems == null) {
			Transform component = GameObject.Find("component").transform;
			systems = new string[component.childCount];
			for (int i = 0; i < component.childCount; i++)
				systems[i] = component.GetChild(i).name;
		}

		float buttonWidth = 90 * getRetinaFactor();
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, menuItemHeight * systems.Length));
		for (int i = 0; i < systems.Length; i++) {
			string systemName = systems[i];
			if (systemName.IndexOf("~") != -1)
				systemName = systemName.Substring(0, systemName.IndexOf("~"));
			if (systemName.IndexOf(" System") != -1)
				systemName = systemName.Substring(0, systemName.IndexOf(" System"));
			if (systemName.IndexOf(" (Cardiovascular)") != -1)
				systemName = systemName.Substring(0, systemName.IndexOf(" (Cardiovascular)"));
			bool locked = freemium && !purchased && i != 9;

			Color backupColor = GUI.color;
			if (locked)
				GUI.color = new Color(1f, 1f, 1f, 0.5f);
			GUI.Label(new Rect(0, i * menuItemHeight, Screen.width - buttonWidth * 2, menuItemHeight), systemName, "menuItemLarge");
			if (GUI.Button(new Rect(Screen.width - buttonWidth * 2, i * menuItemHeight, buttonWidth, menuItemHeight), "Show", "addSystemTextBig")) {
				if (locked) {
					currentPurchaseScreen = 0;
					toggleInAppPurchase(true);
				} else
					visibilityFunctionsReference.showObjectByID(utilityFunctionsReference.getID(systems[i]));
			}
			if (GUI.Button(new Rect(Screen.width - buttonWidth, i * menuItemHeight, buttonWidth, menuItemHeight), "Hide", "addSystemTextBig")) {
				if (locked) {
					currentPurchaseScreen = 0;
					toggleInAppPurchase(true);
				} else
					visibilityFunctionsReference.hideObjectByID(utilityFunctionsReference.getID(systems[i]));
			}
			GUI.color = backupColor;
		}
		GUI.EndScrollView();
		GUI.EndGroup();
	}

	// The store opens with the prices IAPProductManager asks the store for (as the app's other store does)
	public override void toggleInAppPurchase(bool inValue)
	{
		base.toggleInAppPurchase(inValue);
		if (inValue)
			StartCoroutine(IAPProductManager.instance.SetCurrencyStrings());
	}

	// The store (OnGUI draws its buttons first): the pack's or the full body's purchase screen
	public virtual void displayInAppPurchase()
	{
		displayInAppPurchaseStandard();
	}

	// ------------ Drawing, the breadcrumb and the popups ---------------

	// Create Notecard's bar: text boxes on or off, the notecard saved under a name the keyboard asks for, and leaving
	// (asked first: the "Leaving Create Notecard" question, answered as the device's alert is, AlertButtonClicked)
	public virtual void drawDrawing()
	{
		if (showingDrawPopupWarning) {
			displayDrawWarning(standardWidth, standardHeight);
			return;
		}

		GUI.Box(drawRect, string.Empty, "drawBubble");
		float buttonWidth = drawRect.width / 3;
		if (GUI.Button(new Rect(drawRect.x, drawRect.y, buttonWidth, drawRect.height), textboxesVisible ? "Hide Text" : "Text", "drawButton"))
			textboxesVisible = !textboxesVisible;
		if (GUI.Button(new Rect(drawRect.x + buttonWidth, drawRect.y, buttonWidth, drawRect.height), "Save", "drawButton")) {
			saveNotecardType = 0;
			tookScreenshot = true;
			screenshotKeyboard = true;
			keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, "Type the notecard title here.");
		}
		if (GUI.Button(new Rect(drawRect.x + buttonWidth * 2, drawRect.y, buttonWidth, drawRect.height), "Done", "drawButton"))
			showingDrawPopupWarning = true;
	}

	// The selected structure's groups up to its system, under the top bar; a group tapped is selected whole
	public virtual void displayBreadcrumb(GameObject selected)
	{
		if (selected == null)
			return;

		if (selected != lastBreadcrumbObj) {
			lastBreadcrumbObj = selected;
			ancestorList = new List<GameObject>();
			GameObject system = refMan.utilityFunctions().findSystem(selected);
			for (Transform t = selected.transform; t != null; t = t.parent) {
				ancestorList.Insert(0, t.gameObject);
				if (t.gameObject == system)
					break;
			}
			bcText = new string[ancestorList.Count];
			bcRect = new Rect[ancestorList.Count];
			float x = 10 * getRetinaFactor();
			for (int i = 0; i < ancestorList.Count; i++) {
				string name = ancestorList[i].name;
				if (name.IndexOf("#") != -1)
					name = name.Substring(0, name.IndexOf("#"));
				if (name.IndexOf("~") != -1)
					name = name.Substring(0, name.IndexOf("~"));
				bcText[i] = name;
				float width = GUI.skin.GetStyle("breadcrumb").CalcSize(new GUIContent(name)).x + 10 * getRetinaFactor();
				bcRect[i] = new Rect(x, topBarHeight, width, breadcrumbHeight);
				x += width + 20 * getRetinaFactor();
			}
		}

		for (int i = 0; i < bcText.Length; i++) {
			if (i > 0)
				GUI.Label(new Rect(bcRect[i].x - 20 * getRetinaFactor(), bcRect[i].y, 20 * getRetinaFactor(), breadcrumbHeight), ">", "breadcrumb");
			if (i == bcText.Length - 1)
				GUI.Label(bcRect[i], bcText[i], "breadcrumbSelected");
			else if (GUI.Button(bcRect[i], bcText[i], "breadcrumb"))
				refMan.selectionFunctions().selectParent(ancestorList[i].transform);
		}
	}

	// The body draws slowly: hiding some systems helps; the warning can be turned off for good
	public virtual void displayFrameRateWarning()
	{
		Rect popup = new Rect((standardWidth - 400 * getRetinaFactor()) / 2, (standardHeight - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, "The body is drawing slowly on this device. Hiding the systems you do not need makes it faster.", "popupBox");
		if (GUI.Button(new Rect(popup.x + 20 * getRetinaFactor(), popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Ok")) {
			frameRateWarningFlag = false;
			lastWarningTime = Time.time;
		}
		if (GUI.Button(new Rect(popup.xMax - 190 * getRetinaFactor(), popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Don't Show Again")) {
			frameRateWarningFlag = false;
			dontShowInFuture = true;
			lastWarningTime = Time.time;
		}
	}

	// Leaving the app for the advertised atlas (the home screen's ad): its link opens once confirmed
	public virtual void leavingAppDisplay()
	{
		Rect popup = new Rect((standardWidth - 400 * getRetinaFactor()) / 2, (standardHeight - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, "This link leaves Human Anatomy Atlas. Do you want to continue?", "popupBox");
		if (GUI.Button(new Rect(popup.x + 20 * getRetinaFactor(), popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Continue")) {
			askingToLeaveApp = false;
			Application.OpenURL(refMan.externalAssetFunctions().adForAtlasLink);
		}
		if (GUI.Button(new Rect(popup.xMax - 190 * getRetinaFactor(), popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Cancel"))
			askingToLeaveApp = false;
	}

	// In-app purchases are turned off on this device
	public virtual void billingDisabledDisplay()
	{
		Rect popup = new Rect((standardWidth - 400 * getRetinaFactor()) / 2, (standardHeight - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, "In-app purchases are disabled on this device.", "popupBox");
		if (GUI.Button(new Rect(popup.x + (popup.width - 170 * getRetinaFactor()) / 2, popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Ok"))
			billingDisabledFlag = false;
	}

	// Restoring found no purchase to restore ("_restoreFailedFlag")
	public virtual void noDataToRestoreDisplay()
	{
		Rect popup = new Rect((standardWidth - 400 * getRetinaFactor()) / 2, (standardHeight - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, (refMan.systemLoader().uiTextHash["cannotrestore_title"] as string) + "\n" + (refMan.systemLoader().uiTextHash["cannotrestore_body1"] as string) + (refMan.systemLoader().uiTextHash["googleplay"] as string) + (refMan.systemLoader().uiTextHash["cannotrestore_body2"] as string), "popupBox");
		if (GUI.Button(new Rect(popup.x + (popup.width - 170 * getRetinaFactor()) / 2, popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Ok"))
			PlayerPrefs.SetInt("_restoreFailedFlag", 0);
	}

	// The store cannot be reached ("_noConnectionFlag")
	public virtual void noConnectionDisplay()
	{
		Rect popup = new Rect((standardWidth - 400 * getRetinaFactor()) / 2, (standardHeight - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, (refMan.systemLoader().uiTextHash["error"] as string) + "\n" + (refMan.systemLoader().uiTextHash["cannotconnect1"] as string) + (refMan.systemLoader().uiTextHash["googleplay"] as string) + (refMan.systemLoader().uiTextHash["cannotconnect2"] as string), "popupBox");
		if (GUI.Button(new Rect(popup.x + (popup.width - 170 * getRetinaFactor()) / 2, popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Ok"))
			PlayerPrefs.SetInt("_noConnectionFlag", 0);
	}

	// The purchases were restored ("_restoredPurchase")
	public virtual void purchaseRestoredDisplay()
	{
		Rect popup = new Rect((standardWidth - 400 * getRetinaFactor()) / 2, (standardHeight - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, refMan.systemLoader().uiTextHash["purchasesrestored"] as string, "popupBox");
		if (GUI.Button(new Rect(popup.x + (popup.width - 170 * getRetinaFactor()) / 2, popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Ok"))
			PlayerPrefs.SetInt("_restoredPurchase", 0);
	}

	// The store turned down the purchase the store's Buy asked for: the popup below says so
	public virtual void purchaseFailed(PurchasableItem item)
	{
		Unibiller.onPurchaseFailed -= purchaseFailed;
		PlayerPrefs.SetInt("_genericPurchaseError", 1);
	}

	// A purchase failed ("_genericPurchaseError")
	public virtual void failedPurchaseDisplay()
	{
		Rect popup = new Rect((standardWidth - 400 * getRetinaFactor()) / 2, (standardHeight - 160 * getRetinaFactor()) / 2, 400 * getRetinaFactor(), 160 * getRetinaFactor());
		GUI.Box(popup, refMan.systemLoader().uiTextHash["purchasefailed"] as string, "popupBox");
		if (GUI.Button(new Rect(popup.x + (popup.width - 170 * getRetinaFactor()) / 2, popup.yMax - 50 * getRetinaFactor(), 170 * getRetinaFactor(), 40 * getRetinaFactor()), "Ok"))
			PlayerPrefs.SetInt("_genericPurchaseError", 0);
	}

	// ------------ Search (searchCheck) ---------------

	// The search bar over the top bar with what is typed; the keyboard opens for the search term
	public override void searchDisplay()
	{
		if (!kbWasOpened) {
			keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, "Search");
			kbWasOpened = true;
		}
		GUI.Box(new Rect(0, 0, standardWidth, topBarHeight), string.Empty, "topBarBackground");
		GUI.Box(new Rect(10 * getRetinaFactor(), (topBarHeight - 34 * getRetinaFactor()) / 2, standardWidth - 80 * getRetinaFactor(), 34 * getRetinaFactor()), searchString == string.Empty ? "Search" : searchString, "searchField");
		// the A–Z index: every structure by name, a letter lists those under it (showSearchResultsDisplay)
		if (GUI.Button(new Rect(standardWidth - 70 * getRetinaFactor(), (topBarHeight - 34 * getRetinaFactor()) / 2, 60 * getRetinaFactor(), 34 * getRetinaFactor()), "A-Z", "searchIndexButton")) {
			showSearchAZIndex = showSearchResults = true;
			searchLetter = string.Empty;
			calcedSearchHeight = 0;
			searchScrollPosition = Vector2.zero;
			refMan.searchFunctions().returnAlphabeticalIndex();
		}
	}

	// The search keyboard has closed: search for what was typed (three letters at least), or say that it is too short
	// and let the keyboard open again
	public override void keyboardRemovalCheck()
	{
		if (keyboard != null && TouchScreenKeyboard.visible)
			return;
		kbWasOpened = false;
		if (keyboard != null && keyboard.wasCanceled) {
			searchFlag = false;
			return;
		}
		if (searchString.Trim().Length < 3) {
			stringTooSmall = true;
			tooSmallTime = 0;
		} else {
			refMan.searchFunctions().search(searchString);
			searchFlag = false;
			stringTooSmall = false;
			tooSmallTime = 5;
			noResultsShowing = false;
			showSearchAZIndex = false;
			showSearchResults = true;
			calcedSearchHeight = 0;
			searchScrollPosition = Vector2.zero;
		}
	}

	// The search runs
	public override void searchingTextDisplay()
	{
		GUI.Box(new Rect(searchResultsRect.x, Screen.height - bottomBarHeight - searchItemHeight, searchResultsRect.width, searchItemHeight), "Searching for \"" + searchString + "\"...", "addedObject");
	}

	// The results of the last search in the list above the bottom bar; one tapped goes to its structure, alone
	// (as guiMenu's Update goes to a search result); no result shows noResultsDisplay
	public override void showSearchResultsDisplay()
	{
		UnityScript.Lang.Array results = refMan.searchFunctions().getLatestResults();
		if (results == null || results.length == 0) {
			showSearchResults = false;
			noResultsShowing = true;
			return;
		}
		if (calcedSearchHeight == 0)
			calcedSearchHeight = calcSearchHeight();

		GUI.Box(searchResultsRect, string.Empty, "menuItemSearch");
		float letterWidth = showSearchAZIndex ? 25 * getRetinaFactor() : 0;
		for (int i = 0; letterWidth > 0 && i < 26; i++)
			if (GUI.Button(new Rect(searchResultsRect.xMax - letterWidth, searchResultsRect.y + i * searchResultsRect.height / 26, letterWidth, searchResultsRect.height / 26), ((char)('A' + i)).ToString(), "searchIndexLetter")) {
				searchLetter = ((char)('A' + i)).ToString();
				searchScrollPosition = Vector2.zero;
			}
		searchScrollPosition = GUI.BeginScrollView(new Rect(searchResultsRect.x, searchResultsRect.y, searchResultsRect.width - letterWidth, searchResultsRect.height), searchScrollPosition, new Rect(0, 0, searchResultsRect.width - letterWidth, calcedSearchHeight));
		float y = 0;
		for (int i = 0; i < results.length; i++) {
			ResultObject result = results[i] as ResultObject;
			if (showSearchAZIndex && !result.origStr.ToUpper().StartsWith(searchLetter))
				continue;
			float itemHeight = (float)resultsHeights[i];
			float rowHeight = Mathf.Max(menuItemHeight + itemHeight - searchItemHeight, itemHeight);
			GUI.Label(new Rect(searchResultsRect.width - 210 * getRetinaFactor(), y, 200 * getRetinaFactor(), rowHeight), result.system, "searchSystem");
			if (GUI.Button(new Rect(0, y, searchResultsRect.width, rowHeight), result.origStr, "menuItemSearchBlank")) {
				refMan.selectionFunctions().deselectAll("placeholder");
				refMan.selectionFunctions().selectObjectByID(result.val);
				refMan.visibilityFunctions().hideAllSystems();
				refMan.visibilityFunctions().showObjectByID(result.val);
				refMan.visibilityFunctions().zoomObjectByID(result.val);
				showSearchResults = showSearchAZIndex = false;
				calcedSearchHeight = 0;
			}
			y += rowHeight;
		}
		GUI.EndScrollView();
	}

	// The last search found nothing; a tap closes the message
	public override void noResultsDisplay()
	{
		if (GUI.Button(new Rect(searchResultsRect.x, Screen.height - bottomBarHeight - searchItemHeight, searchResultsRect.width, searchItemHeight), "No results for \"" + searchString + "\".", "addedObject"))
			noResultsShowing = false;
	}

	// The search term is too short (searchCheck shows this for five seconds)
	public override void searchTooSmallDisplay()
	{
		GUI.Box(new Rect(searchResultsRect.x, Screen.height - bottomBarHeight - searchItemHeight, searchResultsRect.width, searchItemHeight), "Type at least three letters to search.", "addedObject");
	}

	// ------------ guiMenu's members, for the phone's screens ---------------

	// The phone's panels: "home" (the home screen), "views", "tools", "more" or "definition" opens that one and closes
	// the others; "" closes them all
	public override void toggleButtons(string inValue)
	{
		quickviewsFlag = inValue == "views";
		toolsFlag = inValue == "tools";
		moreFlag = inValue == "more";
		definitionFlag = inValue == "definition";
		helpFlag = false;
		shareFlag = false;
		contactUsFlag = false;
		storeFlag = false;
		addSystemsFlag = false;
		if (inValue == "home") {
			homeFlag = true;
			systemSelectionIndex = -1;
			quizSystemName = string.Empty;
		}
		scrollPosition = Vector2.zero;
	}

	// A screen covers the body, one the Back key closes (Update)
	public override bool isFullScreenGUIShowing()
	{
		return quickviewsFlag || moreFlag || definitionFlag || contactUsFlag || toolsFlag || helpFlag || searchFlag || showSearchResults || showSearchAZIndex || noResultsShowing || storeFlag ||
			PlayerPrefs.GetInt("_gui_buttonPress_animations") == 1 || notecardFlag || addSystemsFlag;
	}

	// A popup waits for an answer, so the bars under it take no touch
	public override bool isPopupDisplayed()
	{
		return showingDrawPopupWarning || frameRateWarningFlag || askingToLeaveApp || billingDisabledFlag ||
			PlayerPrefs.GetInt("_restoreFailedFlag") == 1 || PlayerPrefs.GetInt("_noConnectionFlag") == 1 ||
			PlayerPrefs.GetInt("_restoredPurchase") > 0 || PlayerPrefs.GetInt("_genericPurchaseError") > 0;
	}

	// The licence, until it is accepted, and the home screen cover the body: no touch reaches it (Update takes the keys' focus too)
	public override bool checkTouch(bool excludeNav)
	{
		return base.checkTouch(excludeNav) || homeFlag || PlayerPrefs.GetInt("_eula_read") == 0;
	}

	// The finger is on one of the phone's lists: a menu's list under its header, or the search's list (and its
	// messages) above the bottom bar (MenuSwipeController scrolls a list with incrementScroll); two fingers are
	// the body's (a pinch or a pan), not a list's
	public override bool touchingTableUI()
	{
		Vector3 fingerPos = new Vector3();
		if (Input.touchCount == 1)
			fingerPos = Input.touches[0].position;
		else if (Input.touchCount == 0)
			fingerPos = Input.mousePosition;
		else
			return false;
		Vector2 guiPos = new Vector2(fingerPos.x, Screen.height - fingerPos.y);
		if (quickviewsFlag || notecardFlag || toolsFlag || moreFlag || definitionFlag || addSystemsFlag || storeFlag || PlayerPrefs.GetInt("_gui_buttonPress_animations") == 1)
			return guiPos.y > menuItemHeight;
		return (showSearchResults || stringTooSmall) && searchResultsRect.Contains(guiPos);
	}

	// A drag over one of the phone's lists: the list follows the finger, and its scroll bar shows
	public override void incrementScroll(float adjustment)
	{
		scrollPosition.y += adjustment;
		if (scrollPosition.y < 0) {
			scrollPosition.y = 0;
			refMan.menuSwipeController().stopSwipe();
		}
		scrollBarFadeTime = 0;
	}

	public override bool getLandscapeFlag()
	{
		return landscapeFlag;
	}

	public override void setLandscapeFlag(bool newValue)
	{
		landscapeFlag = newValue;
	}
}
