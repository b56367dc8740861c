using UnityEngine;

// Scene service locator on "RefMan": every script reaches the others through it.
// Its references are filled in the scene, as the Inspector would.
[System.Serializable]
public class ReferenceManager : MonoBehaviour
{
	public UniversalMaster universalMaster;
	public SystemLoader systemLoaderScript;
	public Main_VB mainScript;
	public guiMenu guiMenuScript;
	public GUIFunctions guiFunctionsScript;
	public SelectionFunctions selectionFunctionsScript;
	public VisibilityFunctions visibilityFunctionsScript;
	public UtilityFunctions utilityFunctionsScript;
	public XMLFunctions xmlFunctionsScript;
	public KeyboardMouseFunctions keyboardMouseFunctionsScript;
	public CameraFunctions cameraFunctionsScript;
	public ObjectInspectionCamera objectInspectionCameraScript;
	public TimelineManagerFunctions timelineManagerScript;
	public QuickviewLoader quickviewLoaderScript;
	public QuizManager quizManagerScript;
	public TextboxManager textboxManagerScript;
	public GenderManager genderManagerScript;
	public MenuSwipeController menuSwipeControllerScript;
	public SystemsTabManager systemsTabManagerScript;
	public SystemWheel systemWheelScript;
	public QuickviewSaver quickviewSaverScript;
	public ContentBox contentBoxScript;
	public BottomBarControl bottomBarLandScript;
	public BottomBarControl bottomBarPortScript;
	public MuscleActions muscleActionsScript;
	public PinControls pinControlsScript;
	public PronunciationManager proManScript;
	public LandmarkManager landmarkManagerScript;
	public Telestrater telestraterScript;
	public UIBarManager uiBarManagerScript;
	public QuizUIScreen quizUIScreenScript;
	public IndexUIScreen indexUIScreenScript;
	public HistoryManager historyManagerScript;
	public SearchFunctions searchFunctionsScript;
	public HelpTipsManager helpTipsScript;
	public ExternalAssetFunctions externalAssetFunctionsScript;
	public GridScreen gridScreenScript;
	public AnimationsLoader animationsLoaderScript;
	public NotecardSaver notecardSaverScript;

	public virtual SystemLoader systemLoader() {
		return systemLoaderScript;
	}

	public virtual string getActiveVersion() {
		return universalMaster.getActiveVersion();
	}

	public virtual Main_VB main_VB() {
		return mainScript;
	}

	public virtual guiMenu guiMenu() {
		return guiMenuScript;
	}

	public virtual GUIFunctions guiFunctions() {
		return guiFunctionsScript;
	}

	public virtual SelectionFunctions selectionFunctions() {
		return selectionFunctionsScript;
	}

	public virtual VisibilityFunctions visibilityFunctions() {
		return visibilityFunctionsScript;
	}

	public virtual UtilityFunctions utilityFunctions() {
		return utilityFunctionsScript;
	}

	public virtual XMLFunctions xmlFunctions() {
		return xmlFunctionsScript;
	}

	public virtual KeyboardMouseFunctions keyboardMouseFunctions() {
		return keyboardMouseFunctionsScript;
	}

	public virtual CameraFunctions cameraFunctions() {
		return cameraFunctionsScript;
	}

	public virtual ObjectInspectionCamera objectInspectionCamera() {
		return objectInspectionCameraScript;
	}

	public virtual TimelineManagerFunctions timelineManager() {
		return timelineManagerScript;
	}

	public virtual QuickviewLoader quickviewLoader() {
		return quickviewLoaderScript;
	}

	public virtual QuizManager quizManager() {
		return quizManagerScript;
	}

	public virtual TextboxManager textboxManager() {
		return textboxManagerScript;
	}

	public virtual GenderManager genderManager() {
		return genderManagerScript;
	}

	public virtual MenuSwipeController menuSwipeController() {
		return menuSwipeControllerScript;
	}

	public virtual SystemsTabManager systemsTabManager() {
		return systemsTabManagerScript;
	}

	public virtual SystemWheel systemWheel() {
		return systemWheelScript;
	}

	public virtual QuickviewSaver quickviewSaver() {
		return quickviewSaverScript;
	}

	public virtual IContentBox contentBox() {
		return contentBoxScript;
	}

	public virtual BottomBarControl bottomBarLand() {
		return bottomBarLandScript;
	}

	public virtual BottomBarControl bottomBarPort() {
		return bottomBarPortScript;
	}

	// the phone's bottom bar that the screen shows: the landscape one when the screen is wider than high
	public virtual BottomBarControl activeBottomBar() {
		return (Screen.width > Screen.height) ? bottomBarLandScript : bottomBarPortScript;
	}

	// the bar the user sees: the tablet's UIBarManager, or the phone's active bottom bar
	public virtual IBarController barController() {
		if (universalMaster.getActiveVersion() == "IPAD")
			return uiBarManager();
		return activeBottomBar();
	}

	public virtual MuscleActions muscleActions() {
		return muscleActionsScript;
	}

	public virtual PinControls pinControls() {
		return pinControlsScript;
	}

	public virtual PronunciationManager proMan() {
		return proManScript;
	}

	public virtual LandmarkManager landmarkManager() {
		return landmarkManagerScript;
	}

	public virtual Telestrater telestrater() {
		return telestraterScript;
	}

	public virtual UIBarManager uiBarManager() {
		return uiBarManagerScript;
	}

	public virtual QuizUIScreen quizUIScreen() {
		return quizUIScreenScript;
	}

	public virtual IndexUIScreen indexUIScreen() {
		return indexUIScreenScript;
	}

	public virtual HistoryManager historyManager() {
		return historyManagerScript;
	}

	public virtual SearchFunctions searchFunctions() {
		return searchFunctionsScript;
	}

	public virtual HelpTipsManager helpTips() {
		return helpTipsScript;
	}

	public virtual ExternalAssetFunctions externalAssetFunctions() {
		return externalAssetFunctionsScript;
	}

	public virtual GridScreen gridScreen() {
		return gridScreenScript;
	}

	public virtual AnimationsLoader animationsLoader() {
		return animationsLoaderScript;
	}

	public virtual NotecardSaver notecardSaver() {
		return notecardSaverScript;
	}
}
