// The scene of the app, built in code because Unity's scene files are not here: the GameObjects the scripts
// find by name, the app's own components on them, and the references the Inspector would fill.
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Scene
    {
        public const string Copyright = "Copyright (c) Anatomy Atlas. All rights reserved.";

        // Sets the screen of the device ("tablet" 1024x768, "phone" 1136x640) and builds the scene on it.
        public static void Build(string device)
        {
            Engine.Reset();
            Application.Requests.Clear();
            Unibiller.Reset();
            Application.LevelBuilder = BuildExtraScene;
            EtceteraAndroid.OpenAlerts.Clear();
            guiMenu.ClearBackFunction();
            FingerGestures.Reset();
            if (device == "phone") Screen.SetResolution(1136, 640, true);
            else Screen.SetResolution(1024, 768, true);
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            GameObject refMan = Inactive("RefMan");
            ReferenceManager references = refMan.AddComponent<ReferenceManager>();
            references.universalMaster = refMan.AddComponent<UniversalMaster>();
            references.systemLoaderScript = refMan.AddComponent<SystemLoader>();
            references.quickviewLoaderScript = refMan.AddComponent<QuickviewLoader>();
            references.quizManagerScript = refMan.AddComponent<QuizManager>();
            references.genderManagerScript = refMan.AddComponent<GenderManager>();
            references.menuSwipeControllerScript = refMan.AddComponent<MenuSwipeController>();
            refMan.AddComponent<FavoritesManager>();
            references.quickviewSaverScript = refMan.AddComponent<QuickviewSaver>();
            references.notecardSaverScript = refMan.AddComponent<NotecardSaver>();
            references.historyManagerScript = refMan.AddComponent<HistoryManager>();
            references.searchFunctionsScript = refMan.AddComponent<SearchFunctions>();
            references.externalAssetFunctionsScript = refMan.AddComponent<ExternalAssetFunctions>();
            references.proManScript = refMan.AddComponent<PronunciationManager>();
            references.muscleActionsScript = refMan.AddComponent<MuscleActions>();
            references.landmarkManagerScript = refMan.AddComponent<LandmarkManager>();
            references.animationsLoaderScript = refMan.AddComponent<AnimationsLoader>();
            refMan.AddComponent<IAPProductManager>();

            GameObject camera = Inactive("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().fieldOfView = 30;
            camera.GetComponent<Camera>().backgroundColor = Color.white; // the light skin the menu starts in
            camera.AddComponent<AudioSource>();
            references.objectInspectionCameraScript = camera.AddComponent<ObjectInspectionCamera>();
            var keyLight = new GameObject("Key light");
            keyLight.transform.SetParent(camera.transform);
            keyLight.AddComponent<Light>();
            GameObject guiCamera = Inactive("GUI Camera");
            guiCamera.AddComponent<Camera>();
            guiCamera.transform.position = new Vector3(0, 1000, 0);
            GameObject fps = Inactive("FPS");
            fps.AddComponent<FPSCounter>();
            GameObject joystick = Inactive("Joystick");
            joystick.AddComponent<Renderer>();
            joystick.AddComponent<BoxCollider>().enabled = false; // hidden at start, as Main_VB.Start leaves it
            GameObject wheel = Inactive("Wheel");
            wheel.AddComponent<GUITexture>();
            GameObject fadePlane = Inactive("fadePlane");
            fadePlane.AddComponent<Renderer>();
            GameObject gestures = Inactive("FingerGestures");
            gestures.AddComponent<FingerGestures>();

            GameObject gui = Inactive("GUI");
            references.textboxManagerScript = gui.AddComponent<TextboxManager>();
            references.telestraterScript = gui.AddComponent<Telestrater>();
            references.guiMenuScript = device == "phone" ? gui.AddComponent<guiMenu_iPhone>() : gui.AddComponent<guiMenu>();

            GameObject body = Inactive("Body");
            BuildModel(body.transform);
            references.xmlFunctionsScript = body.AddComponent<XMLFunctions>();
            references.utilityFunctionsScript = body.AddComponent<UtilityFunctions>();
            references.selectionFunctionsScript = body.AddComponent<SelectionFunctions>();
            references.visibilityFunctionsScript = body.AddComponent<VisibilityFunctions>();
            references.keyboardMouseFunctionsScript = body.AddComponent<KeyboardMouseFunctions>();
            references.cameraFunctionsScript = body.AddComponent<CameraFunctions>();
            references.timelineManagerScript = body.AddComponent<TimelineManagerFunctions>();
            body.AddComponent<MovieImageAssetFunctions>();
            body.AddComponent<LabelFunctions>();
            body.AddComponent<QuickviewMaker>();
            references.pinControlsScript = body.AddComponent<PinControls>();
            references.guiFunctionsScript = body.AddComponent<GUIFunctions>();
            body.AddComponent<mobileControlFunctions>();
            body.AddComponent<orientationFunctions>();
            Main_VB main = body.AddComponent<Main_VB>();
            main.exceptionObjectLists = new List<ExceptionList>();
            main.readyForGUI = true;
            references.mainScript = main;

            GameObject[] ui = BuildScreens(references, device);
            BuildStore(ui[0].transform.Find("Store").GetComponent<IAPManager>(), device == "phone");
            Engine.Load(new[] { refMan, camera, guiCamera, fps, joystick, wheel, fadePlane, gestures, gui, body, ui[0], ui[1], ui[2] });
            // the store and the quiz screen wake with the scene, then are closed until opened (the phone has no bars to close them)
            IAPManager.instance.gameObject.SetActive(false);
            references.quizUIScreenScript.gameObject.SetActive(false);
            BuildLoadingScreen();
        }

        // The uGUI screens: one canvas both devices share (content box, grids, store, quiz, notecards, help tips),
        // and one for each device's bars, which UniversalMaster turns on for its device.
        static GameObject[] BuildScreens(ReferenceManager references, string device)
        {
            GameObject shared = Inactive("Canvas", true);
            shared.AddComponent<Canvas>();
            shared.AddComponent<CanvasScaler>();

            references.contentBoxScript = Panel<ContentBoxIPhone>(shared, "ContentBox", typeof(Animation));
            references.muscleActionsScript.playPauseToggle = references.contentBoxScript.GetComponent<ContentBoxIPhone>().playPauseToggle;
            // on the tablet the box stays on the canvas, the square its Start makes (the screen's short side) centred on it,
            // placed by its top left corner: its anchoredPosition, measured as the help tips' from the canvas's centre, is
            // where they place themselves beside it; the phone's layout moves and sizes it
            if (device != "phone")
            {
                var top = (RectTransform)references.contentBoxScript.transform;
                float half = Mathf.Min(Screen.width, Screen.height) / 2f;
                top.pivot = new Vector2(0, 1);
                top.anchoredPosition = new Vector2(-half, half);
            }
            // its prefabs: a breadcrumb and a disease are a Text with a Button, a disease's arrow a Toggle, a muscle
            // action's thumbnail a Button over its picture and its title on a gray bottom
            var box = (ContentBoxIPhone)references.contentBoxScript;
            box.breadcrumbPrefab = Template(box.breadcrumbPrefab, typeof(Text), typeof(Button));
            box.nihPrefab = Template(box.nihPrefab, typeof(Text), typeof(Button));
            box.nihArrowPrefab = Template(box.nihArrowPrefab, typeof(global::Toggle));
            Child<Text>(Child<Image>(box.muscleThumbPrefab, "Gray Bottom").gameObject, "Title");
            Child<Image>(box.muscleThumbPrefab, "Thumbnail");
            box.muscleThumbPrefab = Template(box.muscleThumbPrefab, typeof(Image), typeof(Button));
            // its buttons as the scene wires them
            var audio = box.audioButton.GetComponent<global::Toggle>();
            audio.onValueChanged.AddListener(on => box.AudioButton(audio));
            box.definitionButton.GetComponent<Button>().onClick.AddListener(box.DefinitionButton);
            box.diseasesButton.GetComponent<Button>().onClick.AddListener(box.DiseasesButton);
            box.iapButton.GetComponent<Button>().onClick.AddListener(box.IAPButton);
            box.hideToggle.onValueChanged.AddListener(on => box.Hide());
            box.fadeToggle.onValueChanged.AddListener(on => box.Fade());
            box.hideOthersToggle.onValueChanged.AddListener(on => box.HideOthers());
            box.fadeOthersToggle.onValueChanged.AddListener(on => box.FadeOthers());
            box.breadcrumbExpandButton.GetComponent<global::Toggle>().onValueChanged.AddListener(on => box.BreadcrumbButton());
            box.iapBackButton.GetComponent<Button>().onClick.AddListener(box.IAPButton);
            foreach (var (toggle, view) in new (global::Toggle, UnityEngine.Events.UnityAction)[] {
                (box.attachmentsToggle, box.AttachmentsView), (box.attachmentsIcon, box.AttachmentsView), (box.bloodToggle, box.BloodSupplyView),
                (box.bloodIcon, box.BloodSupplyView), (box.nerveToggle, box.InnervationView), (box.nerveIcon, box.InnervationView),
                (box.detailsToggle, box.DetailsView), (box.detailsIcon, box.DetailsView) })
                toggle.onValueChanged.AddListener(on => view());
            box.multiSelectToggle.onValueChanged.AddListener(on => box.MultiSelect());
            MuscleActions actions = references.muscleActionsScript;
            actions.loopToggle = box.loopToggle;
            box.playPauseToggle.onValueChanged.AddListener(on => actions.PlayPause());
            box.loopToggle.onValueChanged.AddListener(on => actions.ToggleLoop());
            box.actionSlider.onValueChanged.AddListener(actions.SetTime);
            box.muscleIAPToggle.onValueChanged.AddListener(on => box.MuscleMenuButton());
            // its controls under the objects it shows and hides: the muscle views' menu, the action's player, the
            // main buttons (the muscle views' menu one of them), the visibility buttons and the title (an action hides it)
            foreach (var (holder, controls) in new (GameObject, Component[])[] {
                (box.muscleIAPObject, new Component[] { box.attachmentsToggle, box.bloodToggle, box.nerveToggle, box.detailsToggle, box.attachmentsIcon,
                    box.bloodIcon, box.nerveIcon, box.detailsIcon, box.muscleIAPToggle, box.muscleIAPSubToggle }),
                (box.actionObject, new Component[] { box.playPauseToggle, box.loopToggle, box.actionSlider }),
                (box.mainButtonsObject, new Component[] { box.breadcrumbExpandButton.transform, box.muscleIAPObject.transform, box.audioButton.transform,
                    box.definitionButton.transform, box.diseasesButton.transform, box.iapButton.transform, box.iapBackButton.transform }),
                (box.visibilityObject, new Component[] { box.hideToggle, box.fadeToggle, box.hideOthersToggle, box.fadeOthersToggle }),
                (box.normalTitleObject, new Component[] { box.breadcrumbToggle }) })
                foreach (Component control in controls) control.transform.SetParent(holder.transform, false);
            GridScreen grid = Panel<GridScreen>(shared, "GridScreen", typeof(Animation));
            references.gridScreenScript = grid;
            grid.libraryButtonPrefab = LibraryButton();
            grid.thumbnailButton = ThumbnailButton();
            GridPages(grid);
            QuizUIScreen quiz = Panel<QuizUIScreen>(shared, "QuizScreen", typeof(Animation));
            references.quizUIScreenScript = quiz;
            // its hide and fade buttons, the content box's while a quiz runs
            foreach (var (button, handler) in new (GameObject, UnityEngine.Events.UnityAction)[] {
                (quiz.hideButton, box.Hide), (quiz.fadeButton, box.Fade), (quiz.hideOthersButton, box.HideOthers), (quiz.fadeOthersButton, box.FadeOthers) })
                button.GetComponent<global::Toggle>().onValueChanged.AddListener(on => handler());
            references.indexUIScreenScript = Panel<IndexUIScreen>(shared, "IndexScreen", typeof(Animation));
            references.helpTipsScript = Panel<HelpTipsManager>(shared, "HelpTips");
            HelpToggle(box.helpButton.GetComponent<global::Toggle>(), references.helpTipsScript, () => references.helpTipsScript.showTips(true));
            NotecardDisplayUIScreen notecard = Panel<NotecardDisplayUIScreen>(shared, "NotecardDisplay");
            notecard.xButton.GetComponent<Button>().onClick.AddListener(notecard.DeactivateNotecardDisplay);
            Panel<IAPManager>(shared, "Store", typeof(Animation));

            GameObject tablet = Inactive("iPadCanvas", true);
            tablet.AddComponent<Canvas>();
            tablet.AddComponent<CanvasScaler>();
            references.uiBarManagerScript = Panel<UIBarManager>(tablet, "Bars", typeof(CanvasScaler));
            // the bars slide the grid down from behind the top bar and back up (closed at start); their slide is in
            // units of the tablet's reference resolution, the screen's pixels
            references.uiBarManagerScript.gridOverlay = grid.gameObject;
            references.uiBarManagerScript.gridAnimation = grid.GetComponent<Animation>();
            references.uiBarManagerScript.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1024, 768);
            references.systemsTabManagerScript = Panel<SystemsTabManager>(tablet, "SystemsTab");
            // the share panel's bottom area takes the bars' colour
            Wiring.Add(Child<Image>(references.uiBarManagerScript.shareScreen, "Bottom Area").gameObject, typeof(global::Toggle));
            BuildLibrary(grid, references.uiBarManagerScript, references.GetComponent<FavoritesManager>());

            GameObject phone = Inactive("iPhoneCanvas", true);
            phone.AddComponent<Canvas>();
            phone.AddComponent<CanvasScaler>();
            references.bottomBarLandScript = Panel<BottomBarControl>(phone, "BottomBarLandscape");
            references.bottomBarPortScript = Panel<BottomBarControl>(phone, "BottomBarPortrait");
            references.systemWheelScript = Panel<SystemWheel>(phone, "SystemWheel");
            // the phone's layout for each orientation: its bars, and the content box with its buttons, that move between them
            iPhoneOrientationManager layout = Panel<iPhoneOrientationManager>(phone, "Layout");
            layout.bottomBarLandscape = (RectTransform)references.bottomBarLandScript.transform;
            layout.bottomBarPortrait = (RectTransform)references.bottomBarPortScript.transform;
            layout.contentBox = (RectTransform)box.transform;
            layout.visibilityButtons = (RectTransform)box.visibilityObject.transform;
            layout.muscleAction = (RectTransform)box.actionObject.transform;
            layout.viewSavedObj = (RectTransform)box.viewSavedObj.transform;
            // the menu the bars raise over (and the layout places between them) is the grid; a bar's buttons but its full
            // screen button lie under its barButtons, which full screen hides
            layout.menu = (RectTransform)grid.transform;
            foreach (BottomBarControl bar in new[] { references.bottomBarLandScript, references.bottomBarPortScript })
            {
                bar.menu = grid.gameObject;
                foreach (Selectable button in new Selectable[] { bar.menuToggle, bar.atlasToggle, bar.storeToggle, bar.genderToggle, bar.favoritesToggle, bar.helpToggle, bar.historyBackwardButton, bar.historyForwardButton })
                    button.transform.SetParent(bar.barButtons.transform, false);
            }
            // a help toggle shows the tips for what is on screen, or takes them away (the tablet's bars turn them on with help(),
            // whose toggle is topBarHelp's)
            Object.DestroyImmediate(references.uiBarManagerScript.helpToggle.gameObject);
            references.uiBarManagerScript.helpToggle = references.uiBarManagerScript.topBarHelp.GetComponent<global::Toggle>();
            HelpToggle(references.uiBarManagerScript.helpToggle, references.helpTipsScript, references.uiBarManagerScript.help);
            foreach (BottomBarControl bar in new[] { references.bottomBarLandScript, references.bottomBarPortScript })
                HelpToggle(bar.helpToggle, references.helpTipsScript, () => references.helpTipsScript.showTips(true));
            // a toggle per system of the body, on the tablet's systems tab and on the phone's wheel, that shows or hides
            // it; the tab (the bars' systems button) opens the panel, the wheel's tab the wheel, both closed at first
            SystemsTabManager tab = references.systemsTabManagerScript;
            SystemWheel wheel = references.systemWheelScript;
            foreach (Transform system in references.xmlFunctionsScript.transform.Find("component"))
            {
                int index = tab.systemToggles.Count;
                tab.systemToggles.Add((global::Toggle)Wiring.Add(Child<RectTransform>(tab.systemsPanel, system.name).gameObject, typeof(global::Toggle)));
                wheel.systemButtons.Add((global::Toggle)Wiring.Add(Child<RectTransform>(wheel.wheel, system.name).gameObject, typeof(global::Toggle)));
                tab.systemToggles[index].onValueChanged.AddListener(on => tab.toggleSystem(index));
                wheel.systemButtons[index].onValueChanged.AddListener(on => wheel.toggleSystem(index));
            }
            references.uiBarManagerScript.systemsButtonToggle.onValueChanged.AddListener(on => tab.toggleTab());
            wheel.tab.GetComponent<Button>().onClick.AddListener(wheel.ToggleWheel);
            wheel.lockToggle.onValueChanged.AddListener(on => wheel.ToggleLock());
            tab.systemsPanel.SetActive(false);
            wheel.wheel.SetActive(false);
            WireBars(references.uiBarManagerScript);
            WireBars(references.bottomBarLandScript, references.bottomBarPortScript);

            // the history buttons: the tablet's bars (in their history pop-up) and each of the phone's bottom bars
            references.uiBarManagerScript.historyBackwardButton.transform.SetParent(references.uiBarManagerScript.historyPopup.transform, false);
            references.uiBarManagerScript.historyForwardButton.transform.SetParent(references.uiBarManagerScript.historyPopup.transform, false);
            references.uiBarManagerScript.historyBackwardButton.onClick.AddListener(references.uiBarManagerScript.HistoryBackward);
            references.uiBarManagerScript.historyForwardButton.onClick.AddListener(references.uiBarManagerScript.HistoryForward);
            foreach (BottomBarControl bar in new[] { references.bottomBarLandScript, references.bottomBarPortScript })
            {
                bar.historyBackwardButton.onClick.AddListener(references.historyManagerScript.stepBack);
                bar.historyForwardButton.onClick.AddListener(references.historyManagerScript.stepForward);
            }
            references.universalMaster.iPadCanvas = tablet;
            references.universalMaster.iPhoneCanvas = phone;
            return new[] { shared, tablet, phone };
        }

        // The tablet's bars: each button to the handler its name gives; the search, favourites, store and share panels'
        // close buttons, the favourites pop-up's add and go-to buttons and the share panel's e-mail, rate and save buttons.
        static void WireBars(UIBarManager bars)
        {
            foreach (var (button, handler) in new (GameObject, UnityEngine.Events.UnityAction)[] {
                (bars.topBarMaleFemale, bars.switchGender), (bars.topBarBlackWhite, bars.switchBackground), (bars.topBarMaxMin, bars.maxMin),
                (bars.topBarFavorite, bars.favorite), (bars.topBarHistory, bars.History), (bars.topBarAtlas, bars.atlas),
                (bars.bottomBarMultiSelect, bars.multiSelect), (bars.bottomBarDraw, bars.draw), (bars.bottomBarNotes, bars.notesButton),
                (bars.bottomBarSearch, bars.search), (bars.bottomBarShare, bars.share), (bars.bottomBarQuiz, bars.quiz),
                (bars.bottomBarAnimations, bars.animations), (bars.bottomBarStore, bars.store),
                (bars.leftLampshadeButton, bars.ActivateLampshadeButtons), (bars.rightLampshadeButton, bars.ActivateLampshadeButtons),
                (bars.closeSearchButton, bars.search), (bars.closeFavoritesButton, bars.favoriteOff), (bars.closeStoreButton, bars.store), (bars.closeShareButton, bars.share),
                (Child<Button>(bars.favoritesPopup, "addToFavoritesButton").gameObject, bars.AddToFavorites),
                (Child<Button>(bars.favoritesPopup, "goToFavoritesButton").gameObject, bars.GoToFavorites),
                (Child<Button>(bars.shareScreen, "emailButton").gameObject, bars.email),
                (Child<Button>(bars.shareScreen, "rateUsButton").gameObject, bars.rateUs),
                (Child<Button>(bars.shareScreen, "saveToPhotosButton").gameObject, bars.saveToPhotos) })
            {
                // a tap reaches the first control of the object (a button before the toggle that shows its state)
                if (button.GetComponent<Selectable>() is Button b) b.onClick.AddListener(handler);
                else button.GetComponent<global::Toggle>().onValueChanged.AddListener(on => handler());
            }
        }

        // The phone's bottom bars: each button to its bar's handler; the bar not shown keeps its atlas, gender and
        // full screen buttons in step.
        static void WireBars(BottomBarControl land, BottomBarControl port)
        {
            foreach (BottomBarControl bar in new[] { land, port })
            {
                BottomBarControl other = bar == land ? port : land;
                bar.menuToggle.onValueChanged.AddListener(on => bar.ToggleMenu());
                bar.atlasToggle.onValueChanged.AddListener(on => { bar.atlas(); other.atlas(); });
                bar.storeToggle.onValueChanged.AddListener(on => bar.store(bar.isBarUP() ? "Menu Screen" : "3D Screen"));
                bar.genderToggle.onValueChanged.AddListener(on => { bar.switchGender(); other.switchGenderToggle(); });
                bar.favoritesToggle.onValueChanged.AddListener(on => bar.favorites());
                bar.fullscreenButton.onValueChanged.AddListener(on => { bar.FullscreenToggle(); other.FullscreenToggle(); });
            }
        }

        static void HelpToggle(UnityEngine.UI.Toggle toggle, HelpTipsManager tips, UnityEngine.Events.UnityAction show)
        {
            toggle.onValueChanged.AddListener(on => { if (tips.gameObject.activeSelf) tips.showTips(false); else show(); });
        }

        // The library's controls: the favourites page's sort button and edit toggle, and the bars'
        // view and notecard creators, whose field saves when its edit ends (the keyboard's Done).
        static void BuildLibrary(GridScreen grid, UIBarManager bars, FavoritesManager favorites)
        {
            ((Button)Wiring.Add(grid.sortButton, typeof(Button))).onClick.AddListener(grid.ToggleSortMode);
            ((global::Toggle)Wiring.Add(grid.editToggle, typeof(global::Toggle))).onValueChanged.AddListener(grid.ToggleEditMode);
            Child<Text>(grid.sortButton, "Text");
            Child<Text>(grid.editToggle, "Text");
            foreach (GameObject creator in new[] { bars.viewCreator, bars.notecardCreator })
            {
                LibraryCreationUIScreen screen = Wiring.Wire(creator.GetComponent<LibraryCreationUIScreen>());
                screen.nameTextBox = screen.inputField.textComponent;
                Wiring.Add(Child<Image>(creator, "Bottom").gameObject, typeof(global::Toggle));
            }
            bars.viewCreator.GetComponent<LibraryCreationUIScreen>().inputField.onEndEdit.AddListener(favorites.StartMakeNewView);
            bars.viewCreator.GetComponent<LibraryCreationUIScreen>().inputField.onEndEdit.AddListener(name => bars.favoriteOff());
            bars.notecardCreator.GetComponent<NotecardCreationUIScreen>().inputField.onEndEdit.AddListener(name => bars.notecardCreator.GetComponent<NotecardCreationUIScreen>().MakeNewNotecard());
        }

        // The library's element prefab: its thumbnail button (a child "Thumbnail"), its name button (a child Text).
        static GameObject LibraryButton()
        {
            MyLibraryElement element = Wiring.Wire(Inactive("LibraryButton", true).AddComponent<MyLibraryElement>());
            var corner = (RectTransform)element.transform;    // placed from the top left of its page, as a thumbnail
            corner.anchorMin = corner.anchorMax = corner.pivot = new Vector2(0, 1);
            Child<Image>(element.activateBtn.gameObject, "Thumbnail");
            Child<Text>(element.renameBtn.gameObject, "Text");
            element.deleteBtn.gameObject.SetActive(false);    // out of edit mode
            element.renameBtn.interactable = false;
            return Engine.Template(element.gameObject);
        }

        // A screen's object under the canvas, its component wired as the Inspector would.
        static T Panel<T>(GameObject canvas, string name, params System.Type[] with) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(canvas.transform, false);
            foreach (System.Type t in with) Wiring.Add(go, t);
            return Wiring.Wire(go.AddComponent<T>());
        }

        // A wired child made a prefab: taken out of the scene with the components it holds.
        static GameObject Template(GameObject go, params System.Type[] with)
        {
            go.transform.SetParent(null, false);
            foreach (System.Type t in with) Wiring.Add(go, t);
            return Engine.Template(go);
        }

        // The grid's thumbnail (a prefab): a button with its picture, "Thumbnail", and its name in the text of "Bottom".
        static GameObject ThumbnailButton()
        {
            GameObject button = Inactive("ThumbnailButton", true);
            var corner = (RectTransform)button.transform;    // placed from the top left of its page
            corner.anchorMin = corner.anchorMax = corner.pivot = new Vector2(0, 1);
            Wiring.Add(button, typeof(Button));
            Child<Image>(button, "Thumbnail");
            Child<Text>(Child<RectTransform>(button, "Bottom").gameObject, "Name");
            return Engine.Template(button);
        }

        // The grid's pages: its thumbnails are the content of a scroll view that snaps a page at a time.
        static void GridPages(GridScreen grid)
        {
            RectTransform pages = Child<RectTransform>(grid.gameObject, "Pages");
            grid.thumbsParent.SetParent(pages, false);
            pages.gameObject.AddComponent<ScrollRect>().content = (RectTransform)grid.thumbsParent;
            pages.gameObject.AddComponent<ScrollSnap>();
            // the pages fill the screen (so do the grid and its canvas), their content spans them; a drag on them is
            // the user's (ScrollRectManager); a marker (a toggle) per page; the system buttons the help tips point at
            pages.GetComponent<ScrollRect>().vertical = false;
            pages.gameObject.AddComponent<ScrollRectManager>();
            foreach (RectTransform fill in new[] { (RectTransform)grid.transform.parent, (RectTransform)grid.transform, pages, (RectTransform)grid.thumbsParent })
            {
                fill.anchorMin = Vector2.zero;
                fill.anchorMax = Vector2.one;
                fill.sizeDelta = Vector2.zero;
            }
            grid.pageMarkerPrefab.transform.SetParent(null);
            Wiring.Add(grid.pageMarkerPrefab, typeof(UnityEngine.UI.Toggle));   // the grid moves its markers' isOn
            Engine.Template(grid.pageMarkerPrefab);
            Categories(grid, grid.viewButtons, "regional", "skeletal", "digestive", "circulatory", "nervous", "muscular", "reproductive", "respiratory", "urinary", "lymphatic", "endocrine", "senses", "favorites");
            Categories(grid, grid.quizButtons, "skeletal", "digestive", "circulatory", "nervous", "muscular", "reproductive", "respiratory", "urinary");
            Categories(grid, grid.animationButtons, "Bones and Skeletal Muscles", "Cells and Tissues", "Respiration and Circulation", "Nutrition and Elimination",
                "System Overviews", "Respiratory & Circulatory Pathologies", "Digestive & Urinary Pathologies", "Muscle & Bone Pathologies", "Muscle Actions");
            // the grid starts in its views mode (GridScreen.currMode): the quizzes' and animations' buttons are off
            grid.quizButtons.SetActive(false);
            grid.animationButtons.SetActive(false);
        }

        // A page's system buttons: a toggle per category key, labelled, that fills the grid with the category's
        // thumbnails (the views' are the grid's viewToggles, the favourites last). The help tips point at the first
        // skeletal ones and the favourites by their names.
        static void Categories(GridScreen grid, GameObject page, params string[] keys)
        {
            foreach (string key in keys)
            {
                string label = key == "favorites" ? "Favorites" : char.ToUpper(key[0]) + key.Substring(1);
                string name = key == "favorites" ? "FavoritesSystem" : page != grid.viewButtons && key == keys[0] ? "SkeletonSystem" : label;
                var toggle = (global::Toggle)Wiring.Add(Child<RectTransform>(page, name).gameObject, typeof(global::Toggle));
                Child<Text>(toggle.gameObject, "Text").text = label;
                toggle.onValueChanged.AddListener(on => grid.PopulateThumbnails(key));
                if (page == grid.viewButtons) grid.viewToggles.Add(toggle);
            }
        }

        // The placeholder model, built from the app's structure data as the body scene would hold it:
        // Body/component/<system>/<group>/<structure>, named "Name~id", each structure a box that can be tapped,
        // the systems side by side and each system's structures one under the other, facing the camera.
        static void BuildModel(Transform body)
        {
            var component = new GameObject("component");
            component.transform.SetParent(body, false);
            BuildSystems(Structures().SelectNodes("system"), component.transform);
        }

        // An extra scene (the eye, ...) as Unity loads it beside the body: a root named after the scene, holding, as the
        // body does, a "component" with the structures of the scene's block of the structure data, laid out as the body's.
        static void BuildExtraScene(string name)
        {
            XmlNode scene = Structures().SelectSingleNode("scene[@name='" + name + "']");
            if (scene == null) return;
            var component = new GameObject("component");
            component.transform.SetParent(new GameObject(name).transform, false);
            BuildSystems(scene.SelectNodes("system"), component.transform);
        }

        static XmlElement Structures()
        {
            var data = new XmlDocument();
            data.LoadXml(((TextAsset)Resources.Load("structures/structures")).text);
            return data.DocumentElement;
        }

        static void BuildSystems(XmlNodeList systems, Transform component)
        {
            for (int s = 0; s < systems.Count; s++)
            {
                Transform system = Named(systems[s], component);
                int row = 0;
                foreach (XmlElement groupData in systems[s].SelectNodes("group"))
                {
                    Transform group = Named(groupData, system);
                    foreach (XmlElement structureData in groupData.SelectNodes("structure"))
                    {
                        Transform structure = Named(structureData, group);
                        structure.position = new Vector3((s - (systems.Count - 1) / 2f) * 2f, 3.5f - row++ * 1.2f, 0);
                        structure.localScale = new Vector3(1.6f, 1f, 0.5f);
                        var material = new Material(Shader.Find("Secret-VertexLit")) { name = structure.name, color = new Color(0.9f, 0.8f, 0.7f) };
                        structure.gameObject.AddComponent<Renderer>().sharedMaterial = material;
                        structure.gameObject.AddComponent<BoxCollider>();
                    }
                }
            }
        }

        static Transform Named(XmlNode data, Transform parent)
        {
            var go = new GameObject(data.Attributes["name"].Value + "~" + data.Attributes["id"].Value);
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        static void BuildLoadingScreen()
        {
            GameObject canvas = Inactive("LoadingCanvas", true);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>();
            LoadingController loading = canvas.AddComponent<LoadingController>();
            loading.copyrightText = Copyright;
            loading.logoImg = Child<RawImage>(canvas, "Logo");
            loading.loadingTexts = new[] { Child<Text>(canvas, "LoadingText1"), Child<Text>(canvas, "LoadingText2") };
            foreach (Text text in loading.loadingTexts) text.gameObject.AddComponent<ContentSizeFitter>();
            loading.versionNum = Child<Text>(canvas, "Version");
            loading.copyright = Child<Text>(canvas, "Copyright");
            loading.phoneLoadingText = Child<Text>(canvas, "PhoneLoadingText");
            canvas.SetActive(true);
        }

        static GameObject Inactive(string name, bool ui = false)
        {
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.SetActive(false);
            return go;
        }

        // The store's pages (IAPManager.sections): the skeletal and muscle pages (the phone's with their banner art)
        // and the animation packs' page, whose two subsections slide in turn; its section buttons copy a template toggle.
        static void BuildStore(IAPManager store, bool phone)
        {
            var pages = new List<InAppPurchaseSectionBase>();
            string[] art = { "skeletal_landmarks", "muscular_features" };
            for (int id = 0; id < 2; id++)
            {
                InAppPurchaseSectionWithBuyBtn page = phone ? Child<iPhoneUnlockInAppPurchaseSection>(store.gameObject, art[id]) : Child<InAppPurchaseSectionWithBuyBtn>(store.gameObject, art[id]);
                page.id = id;
                page.showBuyRestore = true;
                page.content = new[] { Child<Text>(page.gameObject, "content") };
                if (page is iPhoneUnlockInAppPurchaseSection banner)
                {
                    banner.landscapeImgStr = art[id] + "_long";
                    banner.portraitImgStr = art[id] + "_tall";
                    banner.image = Child<Image>(page.gameObject, "image");
                    banner.image.gameObject.AddComponent<AspectRatioFitter>();
                }
                pages.Add(Wiring.Wire(page));
            }
            store.restoreBtn.onClick.AddListener(store.Restore);
            AnimationInAppPurchaseSection packs = Child<AnimationInAppPurchaseSection>(store.gameObject, "animations");
            packs.showBuyRestore = true;
            packs.subSections = new[] { Child<AnimationInAppPurchaseSubsection>(packs.gameObject, "pack0"), Child<AnimationInAppPurchaseSubsection>(packs.gameObject, "pack1") };
            foreach (AnimationInAppPurchaseSubsection pack in packs.subSections)
            {
                pack.content = new[] { Child<Text>(Wiring.Wire(pack).gameObject, "content") };
                ((Button)Wiring.Add(pack.image.gameObject, typeof(Button))).onClick.AddListener(packs.PlayMovie);   // the pack's free preview
            }
            pages.Add(packs);
            store.sections = pages.ToArray();
            store.sectionBtnArea.gameObject.AddComponent<ToggleGroup>();
            store.sectionBtnPrefab.transform.SetParent(null);
            var toggle = new GameObject("Toggle", typeof(RectTransform));
            toggle.transform.SetParent(store.sectionBtnPrefab.transform, false);
            Wiring.Add(toggle, typeof(global::Toggle));
            Engine.Template(store.sectionBtnPrefab);
        }

        // A new child object holding one component, for a reference the Inspector would fill.
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }
    }
}
