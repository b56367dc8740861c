/*
 * Runs the phone menu's per-frame logic and picks its tab and thumbnail textures. Update reads
 * keyboard results, the hardware Menu and Back keys, screenshot and e-mail progress, screen size
 * changes and touch state, and turns them into the menu's flags and calls on objects reached
 * through refMan. Back handling is a priority chain that closes one layer per press. PlayerPrefs
 * keys such as _saveScreenshotFinished and _emailFinished carry progress between code paths;
 * Update reads them and resets them to 0. establishGUITextures builds the tab path and the
 * thumbnail prefix for the chosen quickview system and reloads textures only when those paths
 * change.
 */
using System;
using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class guiMenu_iPhone : guiMenu
{
    /// <summary>
    /// Runs every frame. While waitForNextUpdateFlag is set, only openShareWindow runs and the flag
    /// is cleared. This gives one frame with no input handling after a screen closes.
    /// </summary>
    public override void Update()
    {
        // Called before the skip check, so it runs even on frames that skip everything else.
        openShareWindow();
        if (waitForNextUpdateFlag)
        {
            waitForNextUpdateFlag = false;
        }
        else
        {
            // Only one keyboard session is checked per frame, and a screenshot name takes priority
            // over a notecard title. Cancelling a screenshot name drops the pending screenshot.
            // Confirming it stores the name and starts the countdown that the tookScreenshot block
            // reads further down.
            if (screenshotKeyboard)
            {
                if (keyboard.wasCanceled)
                {
                    tookScreenshot = false;
                    screenshotKeyboard = false;
                }
                else if (keyboard.done)
                {
                    screenshotName = keyboard.text;
                    acceptedScreenshotName = true;
                    // Worked count: later in this same Update the block decrements 3 to 2, then 1
                    // and 0 on the next two frames. The save runs on the third following Update,
                    // provided no frame is skipped by waitForNextUpdateFlag.
                    waitUntilNextUpdateForScreenshot = 3;
                    screenshotKeyboard = false;
                }
            }
            else if (editNotecardTitle)
            {
                if (keyboard.wasCanceled)
                {
                    editNotecardTitle = false;
                }
                else if (keyboard.done)
                {
                    editNotecardTitle = false;
                    refMan.notecardSaver().renameNotecard(editNotecardIndex, keyboard.text);
                }
            }

            // The breadcrumb-sized gap is reserved only when there is no extra scene, the language
            // is English, and there is no preview, no chosen quiz and no frame-rate warning. Any
            // other combination gives 0.
            if (currExtraScene == string.Empty && refMan.systemLoader().currentLanguage == "en" && 
                !previewMode && !hasQuizBeenChosen && !frameRateWarningFlag)
            {
                addSystemsHeight = breadcrumbHeight;
            }
            else
            {
                addSystemsHeight = 0;
            }

            // systemNames is rebuilt only on the frame purchased changes, because lastPurchased
            // keeps the previous value. Both lists hold the same twelve names. An unpurchased
            // freemium build puts Skeletal first; otherwise Regional leads.
            if (lastPurchased != purchased)
            {
                if (freemium && !purchased)
                { systemNames = new string[] { "Skeletal", "Regional", "Nervous", "Senses", "Muscular", "Circulatory", "Respiratory", "Digestive", "Urinary", "Reproductive", "Endocrine", "Lymphatic" }; }
                else
                { systemNames = new string[] { "Regional", "Nervous", "Senses", "Skeletal", "Muscular", "Circulatory", "Respiratory", "Digestive", "Urinary", "Reproductive", "Endocrine", "Lymphatic" }; }
                lastPurchased = purchased;
            }

            // Keyboard focus and the canvas are on only away from home and once _eula_read is
            // nonzero. A missing key reads as 0, so both stay off until that key is set.
            refMan.keyboardMouseFunctions().keyFocus = !homeFlag && PlayerPrefs.GetInt("_eula_read") != 0;
            refMan.universalMaster.GetCanvasObject().SetActive(!homeFlag && PlayerPrefs.GetInt("_eula_read") != 0);
            // The Menu key toggles the controls and header together. Hiding also sets the
            // selection lock. Both branches refresh the last activity time.
            if (Input.GetKeyDown(KeyCode.Menu))
            {
                Debug.Log("Menu pressed.");
                if (!refMan.main_VB().getMenuVisible())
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
            }
            else if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The else-if chain closes exactly one thing per press, tested in this order. A
                // set backFunction wins outright. With no full-screen GUI showing, the press asks
                // to close the app. Moving a branch changes which screen closes first when several
                // flags are set at once.
                Debug.Log("Back pressed.");
                if (backFunction != null)
                {
                    backFunction();
                }
                else if (!isFullScreenGUIShowing())
                {
                    // The confirmation dialog is shown, and anything selected on the body is
                    // cleared unless the home screen is up.
                    EtceteraAndroid.showAlert("Close App?", "Do you want to close Human Anatomy Atlas?", "Close", "Cancel");
                    if (!homeFlag)
                    {
                        selectionFunctionsReference.deselectAll(String.Empty);
                    }
                }
                else if (quickviewsFlag)
                {
                    // Back inside quickviews steps out one level per press: the quiz system, then
                    // quiz mode, then the current selection, then quickviews itself. The next
                    // frame is skipped.
                    waitForNextUpdateFlag = true;
                    if (isQuizModeActive)
                    {
                        if (quizSystemName != string.Empty)
                        {
                            quizSystemName = string.Empty;
                        }
                        else
                        {
                            isQuizModeActive = false;
                            Debug.Log("ToggleButtons: Update/QuickviewsFlag");
                            toggleButtons("home");
                            refMan.main_VB().setShiftDown(false);
                        }
                    }
                    else if (quickviewsSelection != string.Empty || systemSelectionIndex != -1)
                    {
                        // The selection string and the system index are cleared together, so a
                        // single press leaves the selection level.
                        systemSelectionIndex = -1; quickviewsSelection = string.Empty;
                    }
                    else
                    {
                        quickviewsFlag = false;
                        // If a view was picked, the model view returns with its controls and
                        // header. Otherwise the home buttons return.
                        if (hasViewBeenSelected)
                        {
                            toggleControls(true);
                            toggleHeader(true);
                            // After a screen closes, unused assets are unloaded and a collection
                            // is forced to free that screen's textures. The same pair follows most
                            // closing branches below.
                            Resources.UnloadUnusedAssets();
                            System.GC.Collect();
                        }
                        else
                        {
                            Debug.Log("ToggleButtons: Update/NotQuickviewsFlag");
                            toggleButtons("home");
                            refMan.main_VB().setShiftDown(false);
                        }
                    }

                }
                else if (PlayerPrefs.GetInt("_gui_buttonPress_animations") == 1)
                {
                    // With the animations screen on, the first press leaves an open pack (index -1
                    // means none). The next press turns the screen off by writing 0 to the pref.
                    if (animationPackIndex != -1) animationPackIndex = -1;
                    else PlayerPrefs.SetInt("_gui_buttonPress_animations", 0);
                }
                else if (notecardFlag)
                {
                    // Notecards back out in steps. An open notecard returns to the thumbnails. An
                    // empty library selection closes the screen. "My Views" leaves the saved-views
                    // list and unloads its thumbnails. Any other library unloads the notecard
                    // thumbnails.
                    if (currNotecardTex != null) { currNotecard = null; currNotecardTex = null; refMan.notecardSaver().loadNotecardThumbs(); }
                    else if (myLibrarySelection == string.Empty) notecardFlag = false;
                    else if (myLibrarySelection == "My Views") { systemSelectionIndex = -1; editScreensMode = false; customThumbsLoaded = false; viewSaverReference.unloadViewsListThumbs(); myLibrarySelection = string.Empty; }
                    else { refMan.notecardSaver().unloadNotecardThumbs(); myLibrarySelection = string.Empty; }
                }
                else if (moreFlag)
                {
                    // Closing the More screen also clears its sub-screens (share, help, store,
                    // contact us), so none of them reappear the next time it opens.
                    Debug.Log("***** BACK *****");
                    moreFlag = false;
                    waitForNextUpdateFlag = true;
                    toggleControls(true);
                    shareFlag = false;
                    helpFlag = false;
                    storeFlag = false;
                    contactUsFlag = false;
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
                else if (definitionFlag)
                {
                    Debug.Log("***** BACK *****");
                    definitionFlag = false;
                    waitForNextUpdateFlag = true;
                    toggleControls(true);
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
                else if (contactUsFlag)
                {
                    contactUsFlag = false;
                    waitForNextUpdateFlag = true;
                    toggleControls(true);
                    toggleHeader(true);
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
                else if (toolsFlag)
                {
                    toolsFlag = false;
                    waitForNextUpdateFlag = true;
                    toggleControls(true);
                    toggleHeader(true);
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
                else if (helpFlag)
                {
                    // Help backs out of an open tab first and closes the help screen only on a
                    // later press.
                    if (activeHelpTab != string.Empty)
                    {
                        activeHelpTab = string.Empty;
                    }
                    else
                    {
                        helpFlag = false;
                        waitForNextUpdateFlag = true;
                        toggleControls(true);
                        toggleHeader(true);
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                    }
                }
                else if ((searchFlag || ((showSearchResults || showSearchAZIndex) && !refMan.searchFunctions().isSearching())))
                {
                    // Search closes when its screen is open, or when results or the A–Z index show
                    // and no search is running. During a running search this branch is passed over
                    // and the later branches are tested.
                    Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("searchFlag = ", searchFlag));
                    searchFlag = false;
                    // Unlike the other closing branches, this one leaves waitForNextUpdateFlag
                    // false, so the next frame is not skipped.
                    waitForNextUpdateFlag = false;
                    Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Done with search!  searchFlag = ", searchFlag));
                    showSearchResults = false;
                    showSearchAZIndex = false;
                    calcedSearchHeight = 0;
                    toggleControls(true);
                    toggleHeader(true);
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
                else if (noResultsShowing)
                {
                    // The no-results message gets the same reset as search and clears
                    // noResultsShowing. It leaves showSearchAZIndex untouched.
                    Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("searchFlag = ", searchFlag));
                    searchFlag = false;
                    waitForNextUpdateFlag = false;
                    Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Done with search!  searchFlag = ", searchFlag));
                    showSearchResults = false;
                    calcedSearchHeight = 0;
                    toggleControls(true);
                    toggleHeader(true);
                    noResultsShowing = false;
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
                else if (storeFlag)
                {
                    // Closing the store unloads its assets through externalAssetFunctions and
                    // restores the header but does not toggle the controls.
                    storeFlag = false;
                    refMan.externalAssetFunctions().unloadStoreAssets();
                    toggleHeader(true);
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
                else if (addSystemsFlag)
                {
                    // Lowest priority: reached only when no earlier screen claimed the press.
                    addSystemsFlag = false;
                }
            }

            // These two run on every frame that is not skipped, after key handling.
            checkPlayerPrefs();
            attachExtraScene();
            string timeStamp;
            bool isDefaultName;
            // Screenshot progress runs only while tookScreenshot holds. Each frame either reports
            // a finished save, counts down toward the save, or performs it.
            if (tookScreenshot)
            {
                // In French only the saved-to-photos message is shown. _saveScreenString,
                // _saveScreenString2 and the countdown are left as they are.
                if (refMan.systemLoader().currentLanguage == "fr")
                {
                    if (PlayerPrefs.GetInt("_saveScreenshotFinished") == 1)
                    {
                        screenshotMessage = true;
                        screenshotMessageTime = Time.time;
                        tookScreenshot = false;
                        screenshotString = refMan.systemLoader().uiTextHash["screenshot_saved_to_photos"] as String;
                        PlayerPrefs.SetInt("_saveScreenshotFinished", 0);
                    }
                }
                else if (PlayerPrefs.GetInt("_saveScreenshotFinished") == 1)
                {
                    Debug.Log("SaveScreenshotFinished");
                    screenshotMessage = true;
                    screenshotMessageTime = Time.time;

                    // A non-empty _saveScreenString marks a photo save. An empty one means a
                    // notecard save, whose message joins the name in _saveScreenString2, a space
                    // and the localized suffix. Each string is cleared after use so it is not
                    // reported twice.
                    if (PlayerPrefs.GetString("_saveScreenString") != string.Empty)
                    {
                        screenshotMessage = true;
                        screenshotMessageTime = Time.time;
                        screenshotString = refMan.systemLoader().uiTextHash["screenshot_saved_to_photos"] as String;
                        PlayerPrefs.SetString("_saveScreenString", string.Empty);
                    }
                    else
                    {
                        screenshotMessage = true;
                        screenshotMessageTime = Time.time;
                        screenshotString = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(PlayerPrefs.GetString("_saveScreenString2"), " "), refMan.systemLoader().uiTextHash["saved_to_my_notecards"] as string);
                        PlayerPrefs.SetString("_saveScreenString2", string.Empty);
                    }

                    tookScreenshot = false;
                    // -1 parks the countdown, so it neither fires nor decrements until a new name
                    // sets it again.
                    waitUntilNextUpdateForScreenshot = -1;
                    PlayerPrefs.SetInt("_saveScreenshotFinished", 0);
                }
                else
                {
                    if (acceptedScreenshotName)
                    {
                        // The save runs only once the countdown reaches 0; until then each frame
                        // subtracts one.
                        if (waitUntilNextUpdateForScreenshot == 0)
                        {
                            // Type 1 saves a photo screenshot. An empty name becomes "Screen Shot
                            // " plus DateTime.Now in the current culture's format. The name is
                            // passed on through _saveScreenString and _saveScreen, and this path
                            // then waits for _saveScreenshotFinished to become 1.
                            if (saveNotecardType == 1)
                            {
                                acceptedScreenshotName = false;
                                timeStamp = System.DateTime.Now.ToString();
                                timeStamp = timeStamp.Replace("/", "-");
                                timeStamp = timeStamp.Replace(":", ".");
                                if (screenshotName == string.Empty) screenshotName = Boo.Lang.Runtime.RuntimeServices.op_Addition("Screen Shot ", timeStamp);
                                PlayerPrefs.SetString("_saveScreenString", screenshotName);
                                PlayerPrefs.SetInt("_saveScreen", 1);
                            }
                            else
                            {
                                // Other types make a notecard. An empty name becomes "Notecard"
                                // and is marked as a default for getNewNotecardName, which returns
                                // the final name from the last quickview selection. The coroutine
                                // is started, and _saveScreenshotFinished is set to 1 at once, so
                                // the next frame reports the save without waiting for the
                                // coroutine.
                                acceptedScreenshotName = false;
                                isDefaultName = false;
                                if (screenshotName == string.Empty)
                                {
                                    screenshotName = "Notecard";
                                    isDefaultName = true;
                                }
                                screenshotName = refMan.notecardSaver().getNewNotecardName(refMan.quickviewLoader().lastQuickviewsSelection,
                                                                                                      screenshotName, isDefaultName);
                                StartCoroutine(refMan.notecardSaver().makeNewNotecard(refMan.quickviewLoader().lastQuickviewsSelection, screenshotName));
                                PlayerPrefs.SetString("_saveScreenString2", screenshotName);
                                PlayerPrefs.SetInt("_saveScreenshotFinished", 1);
                            }

                            // The name and type are reset so the next save starts from an empty
                            // name and type 0.
                            screenshotName = string.Empty;
                            saveNotecardType = 0;
                        }
                        else waitUntilNextUpdateForScreenshot--;
                    }
                }
                // This is checked only while a screenshot is pending. A finished e-mailed
                // screenshot closes search and clears its own flags.
                if (tookEmailingScreenshot && PlayerPrefs.GetInt("_emailScreenshotFinished") == 1)
                {
                    showSearchResults = false;
                    searchFlag = false;
                    stringTooSmall = false;
                    tookEmailingScreenshot = false;
                    PlayerPrefs.SetInt("_emailScreenshotFinished", 0);
                }
                // A finished e-mail also ends the screenshot wait by clearing tookScreenshot.
                if (PlayerPrefs.GetInt("_emailFinished") == 1)
                {
                    showSearchResults = false;
                    calcedSearchHeight = 0;
                    searchFlag = false;
                    stringTooSmall = false;
                    Debug.Log("StringToSmall FALSE!");
                    tookScreenshot = false;
                    PlayerPrefs.SetInt("_emailFinished", 0);
                }
            }

            // Scaling is recomputed only when the screen size differs from the last frame, for
            // example after a rotation swaps width and height.
            if (lastHeight != Screen.height || lastWidth != Screen.width) { lastHeight = Screen.height; lastWidth = Screen.width; adjustScreenScaling(); }

            // Both prefs are re-read every frame, so a change made elsewhere takes effect on the
            // next frame.
            loadContent = PlayerPrefs.GetInt("_load_content");
            ppOrientation = PlayerPrefs.GetInt("Orientation");

            float touchY;
            // The rest of the frame runs only after the timeline manager reports initialized.
            if (refMan.timelineManager().initialized)
            {
                // drawRect is in the standard layout, and the zone is passed in screen pixels. For
                // example, x 100 with scaleRatioX 2 gives 200.
                refMan.telestrater().updateOffLimitZone("drawBubble", new Rect(drawRect.x * scaleRatioX, drawRect.y * scaleRatioY, drawRect.width * scaleRatioX, drawRect.height * scaleRatioY));

                // When nothing stays selected, the breadcrumb data is dropped and its memory
                // freed, once per clear, because lastBreadcrumbObj becomes null.
                if (refMan.selectionFunctions().lastSelectedObject == null && lastBreadcrumbObj != null)
                {
                    ancestorList = null;
                    lastBreadcrumbObj = null;
                    bcRect = null;
                    bcText = null;
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }

                // The tools panel is 634 by 322, centred and set just above the bottom bar. For
                // example, if standardWidth were 1024, x would be (1024 − 634) / 2 = 195.
                toolsRect = new Rect((standardWidth - 634) / 2, standardHeight - bottomBarHeight - 322, 634, 322);

                // Quickviews closes the other panels. It also sets the camera and light culling
                // masks to 0 so the 3D scene is not drawn, keeping the old mask in
                // lastCullingMask. A frame-rate warning leaves the masks alone.
                if (quickviewsFlag)
                {
                    toolsFlag = false;
                    definitionFlag = false;
                    moreFlag = false;
                    searchFlag = false;
                    if (refMan.main_VB().getMainCameraObj().camera.cullingMask != 0 && !frameRateWarningFlag)
                    {
                        Debug.Log("Hiding culling mask");
                        lastCullingMask = refMan.main_VB().getMainCameraObj().camera.cullingMask;
                        refMan.main_VB().getMainCameraObj().camera.cullingMask = 0;
                        refMan.main_VB().getMainLightObj().light.cullingMask = 0;
                    }
                }
                else if (lastCullingMask != -1 && refMan.main_VB().getMainCameraObj().camera.cullingMask != lastCullingMask && !frameRateWarningFlag)
                {
                    // The mask is restored only if one was saved (-1 means none) and the camera no
                    // longer shows it.
                    refMan.main_VB().getMainCameraObj().camera.cullingMask = lastCullingMask;
                    refMan.main_VB().getMainLightObj().light.cullingMask = lastCullingMask;
                }

                // With search open and no results shown, the too-short message is dismissed by any
                // touch or left mouse press outside the table UI.
                if (searchFlag)
                {
                    if (!showSearchResults)
                    {
                        if (stringTooSmall && !touchingTableUI())
                        {
                            if (Input.touchCount > 0 || Input.GetMouseButton(0))
                            {
                                stringTooSmall = false;
                            }
                        }
                    }
                }

                if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // Touch y grows upward from the bottom of the screen. A y up to
                    // bottomBarHeight lies on the bottom bar, and one from Screen.height −
                    // topBarHeight up lies on the top bar. GUI rects grow downward, hence
                    // Screen.height − touchY in the tests below.
                    touchY = Input.GetTouch(0).position.y;
                    if ((ppOrientation < 2 && (touchY <= bottomBarHeight || touchY >= Screen.height - topBarHeight)) ||
                         (ppOrientation >= 2 && (touchY <= bottomBarHeight || touchY >= Screen.height - topBarHeight)))
                        touchingGUI = true;
                    // a touch on the quiz panel or on a screen over the body is on the GUI too: it must not deselect what is selected
                    if (isFullScreenGUIShowing() || refMan.quizManager().isQuizInProgress() && quizPanelRect.Contains(new Vector2(Input.GetTouch(0).position.x, Screen.height - touchY)))
                        touchingGUI = true;
                    // a touch on a parent's button of the breadcrumb too (its buttons only: the strip lies over the body)
                    for (int i = 0; bcRect != null && i < bcRect.Length - 1; i++)
                        if (bcRect[i].Contains(new Vector2(Input.GetTouch(0).position.x / scaleRatioX, (Screen.height - touchY) / scaleRatioY)))
                            touchingGUI = true;
                    // The start point is kept so that a release can be measured against it.
                    touchPos = Input.GetTouch(0).position;
                }
                else if (Input.GetMouseButtonDown(0))
                {
                    touchPos = Input.mousePosition;
                }
                // While the on-screen keyboard shows, no textbox is in use and search is closed,
                // the text is cut to maxViewNameLength. With a limit of 20, a 25-character name
                // keeps its first 20. viewNameString follows the keyboard text every frame.
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(keyboard, null))
                {
                    if (TouchScreenKeyboard.visible && !textboxMgr.InteractingWithTextbox() && UnityScript.Lang.Extensions.get_length(keyboard.text) > maxViewNameLength && !searchFlag)
                        keyboard.text = keyboard.text.Substring(0, maxViewNameLength);
                    viewNameString = keyboard.text;
                }

                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(keyboard, null) &&
                    (TouchScreenKeyboard.visible || Application.platform == RuntimePlatform.OSXEditor) &&
                    kbIsScreening)
                {
                    // kbIsScreening is a one-shot request: once the keyboard is visible (or when
                    // running in the macOS editor), it becomes needScreenshot and waitScreenshot
                    // and is cleared. kbIsRenaming turns into needRename the same way.
                    needScreenshot = true;
                    waitScreenshot = true;
                    kbIsScreening = false;
                }
                else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(keyboard, null) && TouchScreenKeyboard.visible && kbIsRenaming)
                {
                    needRename = true;
                    kbIsRenaming = false;
                }

                // A rename applies when the keyboard is done. An empty name falls back to
                // previousNameString. The list is then re-sorted by its current sort mode.
                if (needRename && keyboard.done)
                {
                    Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("renameScreensTarget = ", renameScreensTarget));
                    if (viewNameString != string.Empty) viewSaverReference.renameView(renameScreensTarget, viewNameString);
                    else viewSaverReference.renameView(renameScreensTarget, previousNameString);
                    needRename = false;
                    renameScreensTarget = -1;
                    if (viewSaverReference.sortBy == "alpha") viewSaverReference.alphaSort();
                    else viewSaverReference.timeSort();
                }

                // The label names the action a press would take, so it shows the opposite of the
                // current rails state.
                if (refMan.timelineManager().onRails)
                {
                    autoCameraLabel = "Auto Off";
                }
                else
                {
                    autoCameraLabel = "Auto On";
                }

                // touchingGUI is cleared once no touch remains and no mouse button has just been
                // released. On a release while no search is running, the start and end points are
                // compared.
                if (touchingGUI || Input.GetMouseButtonUp(0))
                {
                    if (Input.touchCount == 0 && !Input.GetMouseButtonUp(0))
                    {
                        touchingGUI = false;
                    }
                    else if ((Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended) ||
                             Input.GetMouseButtonUp(0))
                    {
                        if (!refMan.searchFunctions().isSearching())
                        {
                            Vector2 touchEndPos = new Vector2();
                            float distance = 0;
                            // A touch supplies the end point when one exists; otherwise the mouse
                            // position is used.
                            if (Input.touchCount != 0)
                            {
                                touchEndPos = Input.touches[0].position;
                            }
                            else
                            {
                                touchEndPos = Input.mousePosition;
                            }

                            // The distance is in screen pixels, between touchPos recorded at the
                            // press and the release point.
                            distance = Vector2.Distance(touchPos, touchEndPos);
                            float tapThreshold = 18;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The tab path and thumbnail prefix are set from the quickview selection and the orientation,
    /// and then loaded only if changed. In landscape, selecting "skeletal" gives
    /// "tabs/tab_skeletal_land". With no selection, the last selection or "all" picks the tab, and
    /// the thumbnail prefix keeps its old value, so the thumbnails are not reloaded.
    /// </summary>
    public override void establishGUITextures()
    {
        int index = 0;
        if (landscapeFlag || testLandscape) landscapeString = "_land";
        else landscapeString = string.Empty;

        string tabCheck;

        if (quickviewsSelection == string.Empty)
        {
            if (lastQuickviewsSelection != string.Empty) tabImageString = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("tabs/tab_", lastQuickviewsSelection), landscapeString);
            else tabImageString = Boo.Lang.Runtime.RuntimeServices.op_Addition("tabs/tab_all", landscapeString);
        }
        else
        {
            tabImageString = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("tabs/tab_", quickviewsSelection), landscapeString);

            tabCheck = quickviewsSelection;
            // Each system sets a thumbnail prefix, with a male variant for every system except
            // respiratory, and its thumbnail count. A selection matching none of these keeps the
            // previous prefix and count.
            if (tabCheck == "regional")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Reg_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Reg_thumb_";
                thumbTexLength = 72;
            }
            else if (tabCheck == "skeletal")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Skel_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Skel_thumb_";
                thumbTexLength = 36;
            }
            else if (tabCheck == "digestive")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Dig_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Dig_thumb_";
                thumbTexLength = 36;
            }
            else if (tabCheck == "circulatory")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Circ_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Circ_thumb_";
                thumbTexLength = 36;
            }
            else if (tabCheck == "nervous")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Nerve_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Nerve_thumb_";
                thumbTexLength = 36;
            }
            else if (tabCheck == "muscular")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Musc_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Musc_thumb_";
                thumbTexLength = 36;
            }
            else if (tabCheck == "reproductive")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Repro_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Repro_thumb_";
                thumbTexLength = 18;
            }
            else if (tabCheck == "respiratory")
            {
                imagePath = "quickviews_iPhone/thumbnails/Resp_thumb_";
                thumbTexLength = 24;
            }
            else if (tabCheck == "urinary")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Urine_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Urine_thumb_";
                thumbTexLength = 18;
            }
            else if (tabCheck == "lymphatic")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Lymph_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Lymph_thumb_";
                thumbTexLength = 12;
            }
            else if (tabCheck == "endocrine")
            {
                if (refMan.genderManager().getGender() == "male") imagePath = "quickviews_iPhone/thumbnails/Male_Endo_thumb_";
                else imagePath = "quickviews_iPhone/thumbnails/Endo_thumb_";
                thumbTexLength = 12;
            }
        }

        // The tab texture is reloaded only when its path differs from the cached
        // lastTabImageString.
        if (tabImageString != lastTabImageString)
        {
            tabImage = Resources.Load(tabImageString) as Texture2D;
            lastTabImageString = tabImageString;
        }

        // Thumbnails are rebuilt only when the prefix changes. The new array replaces the old one,
        // dropping its textures.
        if (imagePath != lastImagePath)
        {
            lastImagePath = imagePath;
            thumbTexArray = new Texture2D[thumbTexLength];
            index = 0;
            while (index < thumbTexLength)
            {

                // Numbers are 1-based and two digits wide below 10. Index 0 gives "…01", index 8
                // gives "…09" and index 9 gives "…10", so a female skeletal first thumbnail is
                // "quickviews_iPhone/thumbnails/Skel_thumb_01".
                if (index >= 9) newImagePath = Boo.Lang.Runtime.RuntimeServices.op_Addition(imagePath, (index + 1));
                else newImagePath = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(imagePath, "0"), (index + 1));
                thumbTexArray[index] = Resources.Load(newImagePath) as Texture2D;
                // If a male image is missing, "Male_" is removed to load the shared image. If that
                // is missing as well, the entry stays null.
                if (thumbTexArray[index] == null)
                {
                    newImagePath = newImagePath.Replace("Male_", string.Empty);
                    thumbTexArray[index] = Resources.Load(newImagePath) as Texture2D;
                }

                index++;
            }
        }
    }
}
