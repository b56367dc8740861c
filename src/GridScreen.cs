/*
 * Builds and lays out a paged grid of thumbnail buttons for the chosen mode (views, quizzes or
 * animations) and body system, or for the favorites list. SetMode picks which button panel is
 * shown. PopulateThumbnails resolves the system, reads counts and titles from loaders reached
 * through the ReferenceManager, and creates one button per MenuObject fetched by GetMenuObj.
 * SetButtonPositions then places the buttons into pages of columns and rows, sizes the scroll
 * content and rebuilds the page markers that drive ScrollSnap. Favorites load their thumbnails in
 * a coroutine whose callback, PlaceFavoritesQuickviews, adds and lays out the buttons, while
 * Update reflows the grid on width changes and repopulates a newly purchased animation pack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GridScreen : MonoBehaviour
{
    public Text titleText;
    public Transform thumbsParent;
    public GameObject viewButtons;
    public GameObject quizButtons;
    public GameObject animationButtons;

    public GameObject thumbnailButton;
    public GameObject libraryButtonPrefab;
    public GameObject sortButton;
    public GameObject editToggle;

    public List<Toggle> viewToggles;

    public GameObject pageMarkerPrefab, pageMarkerParent;
    public List<GameObject> pageMarkers;

    public Image reproductiveImage;
    public Sprite maleSprite, femaleSprite;
    public Toggle backgroundToggle;

    public List<GameObject> topTextObjects;

    Hashtable systemTable;
    /// <summary>
    /// Buttons from the last population. UnloadThumbs destroys them, and SetButtonPositions lays
    /// them out in list order, so list order is grid order.
    /// </summary>
    List<GameObject> currButtons;
    ReferenceManager refMan;
    CanvasScaler uiScaler;

    /// <summary>
    /// Layout areas in reference-resolution units, filled in Start and read only by
    /// SetButtonPositionsOld; the portrait rect swaps the landscape width and height and uses its
    /// own margins.
    /// </summary>
    Rect buttonRectLand, buttonRectPort;

    /// <summary>
    /// Width seen in the last frame. Update compares against it, so a rotation or resize that
    /// changes the width triggers a relayout, while a change in height alone does not.
    /// </summary>
    int lastScreenWidth;

    void Awake()
    {
        // Looked up by name, so a GameObject called RefMan carrying a ReferenceManager must exist
        // in the scene when this Awake runs; every other service in this class is reached through
        // it.
        refMan = (ReferenceManager)GameObject.Find("RefMan").GetComponent("ReferenceManager");
        // The CanvasScaler sits on the parent, and its reference resolution feeds GetScaleFactor.
        uiScaler = transform.parent.GetComponent<CanvasScaler>();
        currButtons = new List<GameObject>();
        lastScreenWidth = Screen.width;
    }

    /// <summary>
    /// currSystem holds the raw argument of the latest PopulateThumbnails call and may be empty;
    /// the last* fields remember one system per mode so that an empty argument can restore it.
    /// </summary>
    string currSystem = "skeletal";
    string lastSystem = "skeletal";
    string lastQuizSystem = "skeletal";
    string lastAnimationSystem = "Bones and Skeletal Muscles";
    /// <summary>
    /// lastMode keeps the previous non-empty mode; the layout calls compare it with currMode to
    /// decide whether to reset paging.
    /// </summary>
    string currMode = "views";
    string lastMode = "views";

    void Start()
    {

        float scaleFactor = GetScaleFactor();

        // Sizes in reference units whatever the current orientation, with the larger side treated
        // as landscape width. Example: a 2048x1536 screen with scale factor 2 gives 1024 by 768.
        float landWidth = (Mathf.Max(Screen.width, Screen.height) / (scaleFactor));
        float landHeight = (Mathf.Min(Screen.width, Screen.height) / (scaleFactor));

        // With the numbers above, the landscape rect is x 0, y 40, width 1024 - 65 = 959, height
        // 768 - 100 = 668, and the portrait rect is width 768 - 65 = 703, height 1024 - 125 = 899.
        buttonRectLand = new Rect(0, 80 / scaleFactor, landWidth - 130 / scaleFactor, landHeight - 200 / scaleFactor);
        buttonRectPort = new Rect(0, 80 / scaleFactor, landHeight - 130 / scaleFactor, landWidth - 250 / scaleFactor);

        // Touches the favorites singleton before any population; the returned value is discarded.
        FavoritesManager.Instance();
        UpdateGender();
        // Top text starts hidden until SetMode is called with a non-empty mode.
        SetTopTextActive(false);
    }

    /// <summary>
    /// Selects what ActivateExitMode does; the default, view, does nothing.
    /// </summary>
    string exitMode = "view";
    public void SetExitMode(string val)
    {
        exitMode = val;
    }

    public string GetExitMode()
    {
        return exitMode;
    }

    public void ActivateExitMode()
    {
        // Only quiz and action do any work; the iap_* and view cases, and any unknown value, have
        // no effect. The action case halts history, disables the UI bar, hides the systems tab and
        // then resumes muscle playback.
        switch (exitMode)
        {
            case "quiz":
                refMan.quizUIScreen().StartQuiz();
                break;
            case "action":
                refMan.historyManager().HaltHistory(true);
                refMan.uiBarManager().DisableForIAPView(true);
                refMan.systemsTabManager().hideTab(true);
                refMan.muscleActions().resumePlay();
                break;
            case "iap_muscle":
                break;
            case "iap_skeletal":
                break;
            case "view":
                break;
        }
    }

    public void SetTopTextActive(bool val)
    {
        foreach (GameObject go in topTextObjects)
        {
            go.SetActive(val);
        }
    }

    public void UpdateGender()
    {
        // Any gender value other than male, including an empty one, shows the female sprite.
        if (refMan.genderManager().getGender() == "male")
            reproductiveImage.sprite = maleSprite;
        else
            reproductiveImage.sprite = femaleSprite;
    }

    float GetScaleFactor()
    {
        // Averages the long side against the reference width and the short side against the
        // reference height, so the result is the same in either orientation. Example: a 1920x1080
        // screen with a 1024x768 reference gives (1.875 + 1.40625) / 2 = 1.640625.
        return ((Mathf.Max(Screen.width, Screen.height) / uiScaler.referenceResolution.x) + (Mathf.Min(Screen.width, Screen.height) / uiScaler.referenceResolution.y)) / 2f;
    }

    public void SetMode(string mode)
    {
        // An empty currMode is not copied into lastMode, so lastMode keeps the last non-empty
        // mode.
        if (currMode != string.Empty)
            lastMode = currMode;
        currMode = mode;

        // For a known mode one of the three panels is shown; an empty or unknown mode hides all
        // three.
        viewButtons.SetActive(mode == "views");
        quizButtons.SetActive(mode == "quizzes");
        animationButtons.SetActive(mode == "animations");

        // Top text is visible for any non-empty mode, even one that matches no panel.
        SetTopTextActive(mode != string.Empty);
    }

    public void UntoggleSelectedSystem()
    {
        foreach (Toggle viewToggle in viewToggles)
        {
            viewToggle.setState(false);
        }
    }

    public void ActivateFavoritesSystem()
    {
        // The last entry of viewToggles is taken as the favorites toggle, so that toggle must stay
        // last in the list; an empty list throws.
        viewToggles[viewToggles.Count - 1].setState(true);
    }

    public void UnloadThumbs()
    {
        // Sprites are released before the buttons that show them are destroyed. Destroy takes
        // effect at the end of the frame, but the list is cleared at once so new buttons can be
        // added in the same frame.
        MenuObject.UnloadSprites();
        foreach (GameObject go in currButtons)
            Destroy(go);

        currButtons.Clear();
    }

    public void PopulateThumbnails(string system)
    {
        // The raw argument is stored before substitution, so an empty call leaves currSystem empty
        // and later suppresses the paging reset unless the mode changed.
        currSystem = system;

        // An empty system means re-show the remembered system for the current mode, as
        // SwitchGender does, and a non-empty one is remembered per mode. Example: in quizzes mode
        // PopulateThumbnails("nervous") stores nervous in lastQuizSystem, and a later empty call
        // reloads nervous.
        if (system == string.Empty)
        {
            if (currMode == "animations")
                system = lastAnimationSystem;
            else if (currMode == "quizzes")
                system = lastQuizSystem;
            else
                system = lastSystem;
        }
        else
        {
            if (currMode == "animations")
                lastAnimationSystem = system;
            else if (currMode == "quizzes")
                lastQuizSystem = system;
            else
                lastSystem = system;
        }

        if (currButtons.Count > 0)
            UnloadThumbs();

        // numButtons stays 0 for favorites and for unmatched animation names, so the loop below
        // builds nothing; animationPack -1 means no pack.
        int numButtons = 0;
        int animationPack = -1;

        if (currMode == "views")
        {
            // Reproductive and urinary views differ by gender: males read the _male list and
            // title, females read the plain list with the _female title. GetMenuObj makes the same
            // choice, so the count and the items match.
            if (system == "reproductive" || system == "urinary")
            {
                if (refMan.genderManager().getGender() == "male")
                {
                    numButtons = refMan.quickviewLoader().viewList[system + "_male"].Count;
                    titleText.text = refMan.systemLoader().uiTextHash[system + "_views_male"] as string;
                }
                else
                {
                    numButtons = refMan.quickviewLoader().viewList[system].Count;
                    titleText.text = refMan.systemLoader().uiTextHash[system + "_views_female"] as string;
                }
            }
            else if (system == "favorites")
            {
                // Favorites build their buttons asynchronously: edit mode is switched off,
                // thumbnails load in a coroutine, and PlaceFavoritesQuickviews runs as its
                // completion callback.
                titleText.text = refMan.systemLoader().uiTextHash["favoritesandnotecards"] as string;
                ToggleEditMode(false);
                StartCoroutine(FavoritesManager.Instance().LoadAllThumbs(()=>PlaceFavoritesQuickviews()));

                AssetStoreAnalytics.queue.queueMajorSectionHit("Favorites", false);
            }
            else
            {
                numButtons = refMan.quickviewLoader().viewList[system].Count;
                titleText.text = refMan.systemLoader().uiTextHash[system + "_views"] as string;
            }
        }
        else if (currMode == "quizzes")
        {
            // Each named system maps to its title key. Any other value falls back to skeletal, and
            // the substituted name is also used for the count and in GetMenuObj.
            switch (system)
            {
                case "skeletal":
                    titleText.text = refMan.systemLoader().uiTextHash["skeletalquizzes"] as string;
                    break;
                case "digestive":
                    titleText.text = refMan.systemLoader().uiTextHash["digestivequizzes"] as string;
                    break;
                case "circulatory":
                    titleText.text = refMan.systemLoader().uiTextHash["circulatoryquizzes"] as string;
                    break;
                case "nervous":
                    titleText.text = refMan.systemLoader().uiTextHash["nervousquizzes"] as string;
                    break;
                case "muscular":
                    titleText.text = refMan.systemLoader().uiTextHash["muscularquizzes"] as string;
                    break;
                case "reproductive":
                    titleText.text = refMan.systemLoader().uiTextHash["reproductivequizzes"] as string;
                    break;
                case "respiratory":
                    titleText.text = refMan.systemLoader().uiTextHash["respiratoryquizzes"] as string;
                    break;
                case "urinary":
                    titleText.text = refMan.systemLoader().uiTextHash["urinaryquizzes"] as string;
                    break;
                default:
                    system = "skeletal";
                    titleText.text = refMan.systemLoader().uiTextHash["skeletalquizzes"] as string;
                    break;
            }

            // The count comes from the quiz screen's list for the resolved system; a missing key
            // throws.
            numButtons = refMan.quizUIScreen().quizViews[system].Count;
        }
        else if (currMode == "animations")
        {
            // Each pack name maps to one index used three times: for the count in packCounts, for
            // the title from IAPManager data and for the purchase check below. Muscle Actions
            // takes its count from muscleActions instead. An unmatched name leaves numButtons at 0
            // and the title unchanged.
            switch (system)
            {
                case "Bones and Skeletal Muscles":
                    numButtons = refMan.animationsLoader().packCounts[0];
                    titleText.text = IAPManager.instance.GetData(1, 0).title;
                    animationPack = 0;
                    break;
                case "Cells and Tissues":
                    numButtons = refMan.animationsLoader().packCounts[1];
                    titleText.text = IAPManager.instance.GetData(1, 1).title;
                    animationPack = 1;
                    break;
                case "Respiration and Circulation":
                    numButtons = refMan.animationsLoader().packCounts[2];
                    titleText.text = IAPManager.instance.GetData(1, 2).title;
                    animationPack = 2;
                    break;
                case "Nutrition and Elimination":
                    numButtons = refMan.animationsLoader().packCounts[3];
                    titleText.text = IAPManager.instance.GetData(1, 3).title;
                    animationPack = 3;
                    break;
                case "System Overviews":
                    numButtons = refMan.animationsLoader().packCounts[4];
                    titleText.text = IAPManager.instance.GetData(1, 4).title;
                    animationPack = 4;
                    break;
                case "Respiratory & Circulatory Pathologies":
                    numButtons = refMan.animationsLoader().packCounts[5];
                    titleText.text = IAPManager.instance.GetData(1, 5).title;
                    animationPack = 5;
                    break;
                case "Digestive & Urinary Pathologies":
                    numButtons = refMan.animationsLoader().packCounts[6];
                    titleText.text = IAPManager.instance.GetData(1, 6).title;
                    animationPack = 6;
                    break;
                case "Muscle & Bone Pathologies":
                    numButtons = refMan.animationsLoader().packCounts[7];
                    titleText.text = IAPManager.instance.GetData(1, 7).title;
                    animationPack = 7;
                    break;
                case "Muscle Actions":
                    numButtons = refMan.muscleActions().GetActionCount();
                    titleText.text = refMan.systemLoader().uiTextHash["muscleactions"] as string;
                    animationPack = 1;
                    break;

            }
        }

        // Non-favorite grids are built here synchronously, with the sort and edit controls hidden.
        if (system != "favorites")
        {
            sortButton.SetActive(false);
            editToggle.SetActive(false);
            for (int i = 0; i < numButtons; i++)
            {
                GameObject newButton = Instantiate(thumbnailButton);

                // obj is declared inside the loop body, so each click handler captures its own
                // item.
                MenuObject obj = GetMenuObj(system, i);

                Transform thumb = newButton.transform.Find("Thumbnail");

                thumb.GetComponent<Image>().sprite = obj.LoadThumbSprite();

                // A click runs the item's action first. Thumbnails in views or quizzes are then
                // unloaded unless the press ended a swipe, while animation thumbnails stay.
                newButton.GetComponent<Button>().onClick.AddListener(() =>
                {
                    obj.OnClick(system, refMan);
                    if (!refMan.menuSwipeController().IsSwiping())
                    {
                        if (currMode == "views" || currMode == "quizzes")
                            UnloadThumbs();

                    }
                });

                if (currMode == "animations")
                {
                    // Locked items are dimmed to 33% alpha. Animation packs honour the item's free
                    // flag and check purchase type 1 with the pack index; Muscle Actions checks
                    // type 0 and has no per-item free flag.
                    if (system != "Muscle Actions")
                    {
                        if (!(obj as AnimationsObject).free && !IAPProductManager.instance.GetPurchased(1, animationPack))
                            thumb.GetComponent<Image>().color = new Color(1f, 1f, 1f, .33f);
                        else
                            thumb.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                    else
                    {
                        if (!IAPProductManager.instance.GetPurchased(0, animationPack))
                            thumb.GetComponent<Image>().color = new Color(1f, 1f, 1f, .33f);
                        else
                            thumb.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }

                // Relies on the prefab layout: a Bottom sibling of Thumbnail whose first child
                // holds a Text.
                thumb.parent.Find("Bottom").GetChild(0).GetComponent<Text>().text = obj.name;

                // set parent to thumbsparent 
                newButton.transform.SetParent(thumbsParent, false);

                // add it to the list
                currButtons.Add(newButton);
            }

            // && binds tighter than ||, so paging resets when a system was named, or when the mode
            // is non-empty and differs from lastMode.
            SetButtonPositions(currSystem != string.Empty || currMode != string.Empty && lastMode != currMode);

            // Tips for the plain quickview grid are on only in views mode, and the favorites tips
            // are cleared in every non-favorite case.
            if (currMode == "views")
            {
                refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsNotFavoritesFlag, true);
                refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFlag, true);
            }
            else
            {
                refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsNotFavoritesFlag, false);
                refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFlag, false);
            }

            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesNoteFlag, false);
            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesEditFlag, false);
        }
        else
        {
            sortButton.SetActive(true);
            // The label offers the other order: a stored alpha preference offers sort by date, and
            // anything else, including no stored value, offers sort by name.
            RefreshSortString(PlayerPrefs.GetString(FavoritesManager.Instance().viewsSortPreference, string.Empty) == "alpha");

            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsNotFavoritesFlag, false);
            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFlag, false);

            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesNoteFlag, false);
            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesEditFlag, false);
        }
        thumbsParent.parent.GetComponent<ScrollSnap>().UpdatePositionFromRotation();
    }

    public void UpdateColors(bool isBlack)
    {
        // Mirrors the background choice on the toggle and on each library element's activate
        // toggle.
        backgroundToggle.setState(isBlack);

        foreach (GameObject go in currButtons)
        {
            MyLibraryElement mle = go.GetComponent<MyLibraryElement>();
            if (mle == null) return;
            mle.activateBtn.gameObject.GetComponent<Toggle>().setState(isBlack);
        }
    }

    public void PlaceFavoritesQuickviews()
    {

        // The note tip shows only when there is at least one favorite.
        if (FavoritesManager.Instance().entryList.Count > 0)
            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesNoteFlag, true);
        else
            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesNoteFlag, false);

        refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFlag, false);


        for (int i = 0; i < FavoritesManager.Instance().entryList.Count; i++)
        {

            GameObject buttonObject = Instantiate(libraryButtonPrefab);
            MyLibraryElement mle = buttonObject.GetComponent<MyLibraryElement>();
            // Each element gets a callback that rebuilds the favorites grid, so the element can
            // trigger a full refresh.
            mle.LinkWithLibrary(FavoritesManager.Instance().entryList[i], refMan, ()=>PopulateThumbnails("favorites"));
            // Edit state is read back from the edit toggle's label. If it reads the localized edit
            // text, edit mode is off, so new elements match the current mode.
            mle.editOffBg.SetActive(editToggle.GetComponentInChildren<Text>().text == refMan.systemLoader().uiTextHash["edit"] as string);
            mle.editOnBg.SetActive(editToggle.GetComponentInChildren<Text>().text != refMan.systemLoader().uiTextHash["edit"] as string);
            // New elements copy the current background toggle state.
            mle.activateBtn.gameObject.GetComponent<Toggle>().setState(backgroundToggle.getState());
            buttonObject.transform.SetParent(thumbsParent, false);
            currButtons.Add(buttonObject);
        }

        // Uses the same reset rule as the thumbnail path in PopulateThumbnails.
        SetButtonPositions(currSystem != string.Empty || currMode != string.Empty && lastMode != currMode);
    }

    public MenuObject GetMenuObj(string system, int idx)
    {
        MenuObject obj = null;
        // Must mirror the count logic of PopulateThumbnails for the same mode and system, or idx
        // can run past the list.
        if (currMode == "views")
        {
            if (system == "reproductive" || system == "urinary")
            {
                // Males return early from the _male list; females fall through to the plain list
                // below.
                if (refMan.genderManager().getGender() == "male")
                {
                    obj = refMan.quickviewLoader().viewList[system + "_male"][idx];
                    return obj;
                }
            }

            if (system == "favorites")
                obj = FavoritesManager.Instance().entryList[idx];
            else
                obj = refMan.quickviewLoader().viewList[system][idx];
        }
        else if (currMode == "quizzes")
            obj = refMan.quizUIScreen().quizViews[system][idx];
        else if (currMode == "animations")
        {
            if (system == "Muscle Actions")
                obj = refMan.muscleActions().GetActionAtIndex(idx);
            else
            {

                // Animations share one flat list ordered by pack, so the index is offset by the
                // counts of all earlier packs. Example: packCounts 5, 3, 4 and system Respiration
                // and Circulation with idx 2 give 2 + 5 + 3 = 10. Muscle & Bone Pathologies and
                // any unmatched name get all seven earlier counts added.
                int listIndex = idx;
                if (system != "Bones and Skeletal Muscles")
                {
                    listIndex += refMan.animationsLoader().packCounts[0];
                    if (system != "Cells and Tissues")
                    {
                        listIndex += refMan.animationsLoader().packCounts[1];
                        if (system != "Respiration and Circulation")
                        {
                            listIndex += refMan.animationsLoader().packCounts[2];
                            if (system != "Nutrition and Elimination")
                            {
                                listIndex += refMan.animationsLoader().packCounts[3];
                                if (system != "System Overviews")
                                {
                                    listIndex += refMan.animationsLoader().packCounts[4];
                                    if (system != "Respiratory & Circulatory Pathologies")
                                    {
                                        listIndex += refMan.animationsLoader().packCounts[5];
                                        if (system != "Digestive & Urinary Pathologies")
                                            listIndex += refMan.animationsLoader().packCounts[6];

                                    }
                                }
                            }
                        }
                    }
                }
                obj = refMan.animationsLoader().animationsList[listIndex];
            }
        }

        return obj;
    }

    /// <summary>
    /// Sets the positions of the Views buttons based on the Rect of the thumbnails' parent. Also takes into account Screen orientation (landscape vs. portrait)
    /// </summary>
    public void SetButtonPositions(bool shouldReset)
    {
        // With no buttons, paging, markers and the swipe tip stay as they were.
        if (currButtons.Count == 0) return;

        float scaleFactor = GetScaleFactor();

        bool isLandscape = Screen.width > Screen.height;

        // A page holds 12 buttons in either orientation, 4 by 3 in landscape and 3 by 4 in
        // portrait. Example: 13 buttons give ceil(13 / 12) = 2 pages.
        int numColumns = isLandscape ? 4 : 3;
        int numRows = isLandscape ? 3 : 4;

        int numPages = Mathf.CeilToInt(currButtons.Count * 1f / (numRows * numColumns));

        // Base button size in canvas units; the 190:170 ratio is kept when the buttons shrink.
        int baseWidth = 190;
        int baseHeight = 170;

        float buttonSideMargin = 6 * scaleFactor;
        float pageSpacing = 3 * scaleFactor;

        // Space is taken from the actual rect of the scroll view parent, not from the rects made
        // in Start.
        Rect r = ((RectTransform)thumbsParent.parent.transform).rect;

        // A cell is the button size plus an even share of the leftover space, minus pageSpacing
        // horizontally. Example in landscape at scale 1 with a 1000 by 540 rect: 190 + (1000 -
        // 760) / 4 - 3 = 247 wide and 170 + (540 - 510) / 3 = 180 high.
        int hButtonSpace = (int)(baseWidth + (r.width - (baseWidth * numColumns)) / numColumns - (pageSpacing));
        int vButtonSpace = (int)(baseHeight + (r.height - (baseHeight * numRows)) / numRows);

        // The tighter axis decides the shrink. If that cell leaves less than buttonSideMargin
        // beyond the base size, that axis is fitted, the other follows the 190:170 ratio, and the
        // cell spacing is recomputed. Example with a 1000 by 480 rect: vertical is tighter, 160 -
        // 6 = 154 < 170, so the button becomes 172 by 154 with 247 by 160 cells.
        if (hButtonSpace - baseWidth < vButtonSpace - baseHeight)
        {
            if ((hButtonSpace - buttonSideMargin) < baseWidth)
            {
                baseWidth = (int)(hButtonSpace - buttonSideMargin);
                baseHeight = (int)(170 * (baseWidth / 190f));

                hButtonSpace = (int)(baseWidth + (r.width - (baseWidth * numColumns)) / numColumns - (pageSpacing));
                vButtonSpace = (int)(baseHeight + (r.height - (baseHeight * numRows)) / numRows);
            }
        }
        else if ((vButtonSpace - buttonSideMargin) < baseHeight)
        {
            baseHeight = (int)(vButtonSpace - buttonSideMargin);
            baseWidth = (int)(190 * (baseHeight / 170f));

            hButtonSpace = (int)(baseWidth + (r.width - (baseWidth * numColumns)) / numColumns - (pageSpacing));
            vButtonSpace = (int)(baseHeight + (r.height - (baseHeight * numRows)) / numRows);
        }

        Debug.Log("hButtonSpace: " + hButtonSpace + ", vButtonSpace: " + vButtonSpace + ", buttonSizeHeight: " + baseHeight + ", buttonSizeWidth: " + baseWidth);

        int buttonIdx = 0;

        // Buttons fill row by row within a page, and pages sit side by side, each numColumns cells
        // wide; the nested breaks stop at the last button, so a partial page is allowed. After the
        // loop the content width is set to numPages - 1 page widths, e.g. 988 for two pages of
        // 247-wide cells.
        for (int pageIdx = 0; pageIdx < numPages; pageIdx++)
        {

            for (int rowIdx = 0; rowIdx < numRows; rowIdx++)
            {
                for (int columnIdx = 0; columnIdx < numColumns; columnIdx++)
                {

                    // Rows go down from the anchor, so y is negative. Example: the 13th button in
                    // landscape with 247-wide cells lands on page 1, row 0, column 0 at x = 4 *
                    // 247 = 988.
                    Vector2 pos = new Vector2((pageIdx * numColumns * hButtonSpace) + (columnIdx * hButtonSpace), (0 - rowIdx * vButtonSpace));

                    RectTransform rT = (RectTransform)currButtons[buttonIdx].transform;

                    rT.sizeDelta = new Vector2(baseWidth, baseHeight);

                    rT.anchoredPosition = pos;
                    buttonIdx++;
                    if (buttonIdx >= currButtons.Count)
                        break;

                }
                if (buttonIdx >= currButtons.Count)
                    break;
            }
            if (buttonIdx >= currButtons.Count)
                break;
        }

        ((RectTransform)thumbsParent.transform).sizeDelta = new Vector2((numPages - 1) * hButtonSpace * numColumns, ((RectTransform)thumbsParent.transform).sizeDelta.y);

        // A reset passes the page count to ScrollSnap and rebuilds the page markers. Without it
        // the scroll position and markers from the previous layout are kept, which is what Update
        // asks for after a rotation.
        if (shouldReset)
        {
            thumbsParent.parent.GetComponent<ScrollSnap>().Reset(numPages);
            if (pageMarkers == null)
                pageMarkers = new List<GameObject>();

            foreach (GameObject go in pageMarkers)
                GameObject.Destroy(go);

            pageMarkers.Clear();

            if (numPages > 1)
            {
                // Markers are 133 wide with 10-unit gaps, e.g. 3 pages give 399 + 20 = 419. A
                // single page gets no markers.
                float markersWidth = numPages * 133 + (numPages - 1) * 10;
                ((RectTransform)pageMarkerParent.transform).sizeDelta = new Vector2(markersWidth, ((RectTransform)pageMarkerParent.transform).sizeDelta.y);

                for (int i = 0; i < numPages; i++)
                {
                    GameObject marker = Instantiate(pageMarkerPrefab);
                    pageMarkers.Add(marker);

                    marker.transform.SetParent(pageMarkerParent.transform, false);
                    // The first marker starts on and non-interactable, matching ChangePageNumber's
                    // rule that the current page cannot be clicked.
                    marker.GetComponent<UnityEngine.UI.Toggle>().isOn = i == 0;
                    marker.GetComponent<UnityEngine.UI.Toggle>().interactable = (i != 0);

                    // Copying i gives each listener its own page index; the for variable is shared
                    // across iterations in C#, and by the time a listener runs it would read
                    // numPages.
                    int cachedIndex = i;
                    marker.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener((selected) =>
                    {
                        if (selected)
                            thumbsParent.parent.GetComponent<ScrollSnap>().GoToScreen(cachedIndex);
                    });
                }
            }
        }
        // The swipe tip shows only when there is more than one page.
        refMan.helpTips().updateStatus(ContentFlags.atlasSwipableFlag, numPages > 1);

    }

    /// <summary>
    /// Sets the positions of the Views buttons based on predefined Rects. Also takes into account Screen orientation (landscape vs. portrait)
    /// </summary>
    public void SetButtonPositionsOld(bool shouldReset)
    {
        if (currButtons.Count == 0) return;

        // Scales the buttons from the aspect ratio instead of the parent rect. Example: aspect
        // 1.778 gives widthScale 0.75 and heightScale about 1.333, so the scale is 0.75 and the
        // buttons are 142 by 127. For an aspect of at most 1 the formulas below take the inverted
        // ratio.
        float widthScale = 1.3333334f / refMan.main_VB().getAspectRatio();
        float heightScale = 0.75f / (1 / refMan.main_VB().getAspectRatio());
        float currScreenScale;

        if (refMan.main_VB().getAspectRatio() <= 1)
        {
            widthScale = 1.3333334f / (1 / refMan.main_VB().getAspectRatio());
            heightScale = 0.75f / refMan.main_VB().getAspectRatio();
        }
        currScreenScale = Mathf.Min( widthScale , heightScale);

        bool isLandscape = Screen.width > Screen.height;

        int numColumns = isLandscape ? 4 : 3;
        int numRows = isLandscape ? 3 : 4;

        int numPages = Mathf.CeilToInt(currButtons.Count * 1f / (numRows * numColumns));

        int baseWidth = (int)(190 * (currScreenScale));
        int baseHeight = (int)(170 * currScreenScale);

        // The rect from Start is picked by orientation; unlike SetButtonPositions there is no page
        // spacing and no shrink step.
        Rect r = isLandscape ? buttonRectLand : buttonRectPort;

        int hButtonSpace = (int)(baseWidth + (r.width - (baseWidth * numColumns)) / numColumns);
        int vButtonSpace = (int)(baseHeight + (r.height - (baseHeight * numRows)) / numRows);

        int buttonIdx = 0;

        int verticalOffset = 0;
        float spotOpenness = 0;

        for (int pageIdx = 0; pageIdx < numPages; pageIdx++)
        {

            for (int rowIdx = 0; rowIdx < numRows; rowIdx++)
            {
                for (int columnIdx = 0; columnIdx < numColumns; columnIdx++)
                {

                    // y starts at minus the rect's y offset times currScreenScale and steps down
                    // one vButtonSpace per row.
                    Vector2 pos = new Vector2((pageIdx * numColumns * hButtonSpace) + (columnIdx * hButtonSpace) + ((pageIdx > 0 || columnIdx > 0) ? spotOpenness : 0), (-r.y * currScreenScale) + verticalOffset - rowIdx * vButtonSpace);

                    RectTransform rT = (RectTransform)currButtons[buttonIdx].transform;
                    Debug.Log("SIZE? " + rT.sizeDelta);
                    rT.sizeDelta = new Vector2(baseWidth, baseHeight);
                    spotOpenness = (rT.sizeDelta.x - baseWidth)/2f;

                    rT.anchoredPosition = pos;
                    buttonIdx++;
                    if (buttonIdx >= currButtons.Count)
                        break;

                }
                if (buttonIdx >= currButtons.Count)
                    break;
            }
            if (buttonIdx >= currButtons.Count)
                break;
        }

        float sizePlus = (numPages - 1) * hButtonSpace * numColumns + spotOpenness;
        ((RectTransform)thumbsParent.transform).sizeDelta = new Vector2(sizePlus, ((RectTransform)thumbsParent.transform).sizeDelta.y);

        // Paging and markers follow the same rules as in SetButtonPositions.
        if (shouldReset)
        {
            thumbsParent.parent.GetComponent<ScrollSnap>().Reset(numPages);
            if (pageMarkers == null)
                pageMarkers = new List<GameObject>();

            foreach (GameObject go in pageMarkers)
                GameObject.Destroy(go);

            pageMarkers.Clear();

            if (numPages > 1)
            {
                float markersWidth = numPages * 133 + (numPages - 1) * 10;
                ((RectTransform)pageMarkerParent.transform).sizeDelta = new Vector2(markersWidth, ((RectTransform)pageMarkerParent.transform).sizeDelta.y);

                for (int i = 0; i < numPages; i++)
                {
                    GameObject marker = Instantiate(pageMarkerPrefab);
                    pageMarkers.Add(marker);

                    marker.transform.SetParent(pageMarkerParent.transform, false);
                    marker.GetComponent<UnityEngine.UI.Toggle>().isOn = i == 0;
                    marker.GetComponent<UnityEngine.UI.Toggle>().interactable = (i != 0);

                    int cachedIndex = i;
                    marker.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener((selected) =>
                    {
                        if (selected)
                            thumbsParent.parent.GetComponent<ScrollSnap>().GoToScreen(cachedIndex);
                    });
                }
            }
        }
        refMan.helpTips().updateStatus(ContentFlags.atlasSwipableFlag, numPages > 1);
    }

    public void SwitchGender()
    {
        // An empty system reloads the remembered system for the current mode, which picks up the
        // gender-specific lists.
        PopulateThumbnails(string.Empty);
    }

    void Update()
    {
        // Only the width is compared, so a rotation is caught. Layout runs without a paging reset,
        // and ScrollSnap is then told to update from the rotation.
        if (Screen.width != lastScreenWidth)
        {
            lastScreenWidth = Screen.width;
            SetButtonPositions(false);
            thumbsParent.parent.GetComponent<ScrollSnap>().UpdatePositionFromRotation();
        }

        // Checked every frame: while _activatedPack is 1, the purchase of the named pack is
        // checked with type 0 for Muscle Actions and 1 for every other pack.
        if (PlayerPrefs.GetInt("_activatedPack") == 1)
        {
            int packType;
            if (PlayerPrefs.GetString("_activatedPackName") == "Muscle Actions")
                packType = 0; // it is a muscle action pack
            else
                packType = 1; // it is a animation pack

            if (IAPProductManager.instance.GetPurchased(packType, PlayerPrefs.GetInt("_activatedPackNumber")))
            {
                // Once the pack is owned the flags are cleared so the check stops. The grid is
                // rebuilt only when the animations screen is showing that pack, and only then is
                // the pack name cleared.
                PlayerPrefs.SetInt("_activatedPack", 0);
                PlayerPrefs.SetInt("_activatedPackNumber", -1);

                if (currMode == "animations" && lastAnimationSystem == PlayerPrefs.GetString("_activatedPackName"))
                {
                    PopulateThumbnails(PlayerPrefs.GetString("_activatedPackName"));
                    PlayerPrefs.SetString("_activatedPackName", string.Empty);
                }

             
            }
        }
    }

    public void ChangePageNumber(int idx)
    {

        // The marker at idx is turned on and made non-interactable, and every other marker is
        // turned off and made interactable; an idx out of range turns every marker off.
        for (int i = 0; i < pageMarkers.Count; i++)
        {
            pageMarkers[i].GetComponent<UnityEngine.UI.Toggle>().isOn = (idx == i);
            pageMarkers[i].GetComponent<UnityEngine.UI.Toggle>().interactable = (idx != i);
        }
    }

    public void ToggleEditMode(bool selected)
    {
        // The edit control is shown in either state, and its label switches between the done and
        // edit texts, which PlaceFavoritesQuickviews later reads back.
        editToggle.SetActive(true);

        if (selected)
        {
            editToggle.GetComponentInChildren<Text>().text = refMan.systemLoader().uiTextHash["done"] as string;
            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesEditFlag, true);
        }
        else
        {
            editToggle.GetComponentInChildren<Text>().text = refMan.systemLoader().uiTextHash["edit"] as string;
            refMan.helpTips().updateStatus(ContentFlags.atlasQuickviewsFavoritesEditFlag, false);
        }

        // Every entry must carry a MyLibraryElement. When PopulateThumbnails calls this, the list
        // has just been emptied, so only the label and the tip change.
        foreach (GameObject go in currButtons)
        {
            MyLibraryElement mle = go.GetComponent<MyLibraryElement>();
            // Edit mode shows delete, enables rename and disables activation; normal mode is the
            // reverse.
            mle.deleteBtn.gameObject.SetActive(selected);
            mle.activateBtn.interactable = !selected;
            mle.renameBtn.interactable = selected;
            mle.editOnBg.SetActive(selected);
            mle.editOffBg.SetActive(!selected);
        }
    }

    void RefreshSortString(bool isAlpha)
    {
        if (isAlpha)
            sortButton.GetComponentInChildren<Text>().text = refMan.systemLoader().uiTextHash["sortbydate"] as string;
        else
            sortButton.GetComponentInChildren<Text>().text = refMan.systemLoader().uiTextHash["sortbyname"] as string;
    }

    public void ToggleSortMode()
    {
        // Any stored value other than alpha, including none, switches to name order. The
        // preference is saved and the grid rebuilt either way.
        if (PlayerPrefs.GetString(FavoritesManager.Instance().viewsSortPreference, string.Empty) == "alpha")
        {
            FavoritesManager.Instance().SortByCreationOrder();
            PlayerPrefs.SetString(FavoritesManager.Instance().viewsSortPreference, "time");

            RefreshSortString(false);
        }
        else
        {
            FavoritesManager.Instance().SortByName();
            PlayerPrefs.SetString(FavoritesManager.Instance().viewsSortPreference, "alpha");

            RefreshSortString(true);
        }
        PopulateThumbnails("favorites");
    }
}
