using UnityEngine;
using System;
using UnityEngine.UI;

// A bottom bar of the phone's uGUI screen. The scene has two, one per orientation (refMan.bottomBarLand(),
// bottomBarPort(); activeBottomBar() is the one the screen shows); callers keep both in step. Its menu button
// raises the bar over the menu (the grid screen) and lowers it again; its other buttons choose the atlas's
// views, open the store, step through the history, save to favorites, show help, switch the gender and go
// full screen. When the menu closes, the exit mode the content box set says what comes back: a muscle action
// goes on playing.
[System.Serializable]
public class BottomBarControl : MonoBehaviour, IBarController
{
	public GameObject menu; // the grid screen's panel that the menu button shows
	public GameObject barButtons; // the bar's buttons, hidden in full screen
	public Toggle menuToggle;
	public Toggle atlasToggle;
	public Toggle storeToggle;
	public Toggle genderToggle;
	public Toggle favoritesToggle;
	public Toggle helpToggle;
	public Toggle fullscreenButton;
	public Button historyBackwardButton;
	public Button historyForwardButton;

	private ReferenceManager refMan;
	private string exitMode = "view";
	private bool barUp = false;
	private bool fullscreen = false;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	// the bar starts down, its menu closed (once the menu has started)
	public virtual void Start() {
		menu.SetActive(false);
	}

	// while the content box shows an IAP view or a muscle action, the buttons that would leave it are off
	public virtual void DisableForIAPView(bool val) {
		if (refMan == null) Awake(); // on a tablet the phone's bars never woke (their canvas is off), yet the content box keeps them in step
		menuToggle.interactable = !val;
		atlasToggle.interactable = !val;
		storeToggle.interactable = !val;
		genderToggle.interactable = !val;
		favoritesToggle.interactable = !val;
		helpToggle.interactable = !val;
		historyBackwardButton.interactable = !val && refMan.historyManager().HasBackState();
		historyForwardButton.interactable = !val && refMan.historyManager().HasForwardState();
	}

	public virtual void UpdateHistoryButtons() {
		historyBackwardButton.interactable = refMan.historyManager().HasBackState();
		historyForwardButton.interactable = refMan.historyManager().HasForwardState();
	}

	// what closing the menu comes back to: "view", "iap_skeletal", "iap_muscle" or "action"
	public virtual void SetExitMode(string val) {
		exitMode = val;
	}

	public virtual void SetFavoritesState(bool val) {
		favoritesToggle.setState(val);
	}

	// full screen shows the body alone: the bar keeps only its full screen button, the content box goes
	// (the bar not shown only keeps its buttons in step)
	public virtual void FullscreenToggle() {
		fullscreen = !fullscreen;
		fullscreenButton.setState(fullscreen);
		barButtons.SetActive(!fullscreen);
		if (this != refMan.activeBottomBar())
			return;
		refMan.contentBox().FullscreenToggle();
		if (fullscreen)
			AssetStoreAnalytics.queue.queueAtlasToolHit("Full Screen");
	}

	public virtual void TurnOffHelpToggle() {
		helpToggle.setState(false);
	}

	// the menu's atlas section: the views of the system last chosen (the bar not shown only keeps its button in step)
	public virtual void atlas() {
		atlasToggle.setState(true);
		if (this != refMan.activeBottomBar())
			return;
		refMan.gridScreen().SetMode("views");
		refMan.gridScreen().PopulateThumbnails(string.Empty);
		AssetStoreAnalytics.queue.queueMajorSectionHit("Atlas", false);
	}

	// the menu's favourites page: the views and notecards the user saved (the menu opens first if it is down)
	public virtual void favorites() {
		if (!barUp)
			ToggleMenu();
		refMan.gridScreen().SetMode("views");
		refMan.gridScreen().UntoggleSelectedSystem();
		refMan.gridScreen().ActivateFavoritesSystem();
		refMan.gridScreen().PopulateThumbnails("favorites");
	}

	// opens the menu with the bar raised over it, or closes it and comes back as the exit mode says
	public virtual void ToggleMenu() {
		barUp = !barUp;
		menuToggle.setState(barUp);
		menu.SetActive(barUp);
		// the help tips are the atlas's while the menu is up, the main screen's once it is down
		refMan.helpTips().updateStatus(ContentFlags.mainScreenFlag, !barUp);
		refMan.helpTips().updateStatus(ContentFlags.atlasFlag, barUp);
		if (barUp) {
			guiMenu.RegisterBackFunction(ToggleMenu);
		}
		else {
			atlasToggle.setState(false);
			refMan.gridScreen().UnloadThumbs();
			guiMenu.ClearBackFunction();
			if (exitMode == "action") {
				refMan.historyManager().HaltHistory(true);
				refMan.bottomBarLand().DisableForIAPView(true);
				refMan.bottomBarPort().DisableForIAPView(true);
				refMan.systemWheel().HideWheel(true);
				refMan.muscleActions().resumePlay();
			}
		}
		KeepInStep();
	}

	public virtual bool isBarUP() {
		return barUp;
	}

	// opens the store (location: where from, for the analytics), or closes it
	public virtual void store(string location) {
		storeToggle.setState(!storeToggle.getState());
		KeepInStep();
		IAPManager.instance.gameObject.SetActive(storeToggle.getState());
		if (storeToggle.getState()) {
			AssetStoreAnalytics.queue.queueMajorSectionHit("Store " + location, false);
			guiMenu.RegisterBackFunction(new Action(() => store(location)));
		}
		else
			guiMenu.ClearBackFunction();
	}

	// the bars raise over one menu and open one store: the other bar's menu and store buttons follow this one's
	private void KeepInStep() {
		if (refMan == null) Awake(); // on a tablet the content box opens the store through the phone's bar, which never woke
		foreach (BottomBarControl bar in new[] { refMan.bottomBarLand(), refMan.bottomBarPort() }) {
			bar.barUp = barUp;
			bar.menuToggle.setState(barUp);
			bar.atlasToggle.setState(atlasToggle.getState());
			bar.storeToggle.setState(storeToggle.getState());
		}
	}

	public virtual void switchGender() {
		switchGenderToggle();
		refMan.guiMenu().genderButton();
		if (barUp)
			refMan.gridScreen().SwitchGender();
	}

	public virtual void switchGenderToggle() {
		genderToggle.setState(!genderToggle.getState());
	}

	// a quiz keeps the user on its questions: the buttons that would leave it are off while it runs
	public virtual void ToggleButtonsForQuizMode(bool val) {
		menuToggle.interactable = val;
		atlasToggle.interactable = val;
		storeToggle.interactable = val;
		genderToggle.interactable = val;
		favoritesToggle.interactable = val;
		helpToggle.interactable = val;
		fullscreenButton.interactable = val;
		historyBackwardButton.interactable = val && refMan.historyManager().HasBackState();
		historyForwardButton.interactable = val && refMan.historyManager().HasForwardState();
	}
}
