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
	public SearchFunctions searchFunctionsScript;
	public HelpTipsManager helpTipsScript;
	public ExternalAssetFunctions externalAssetFunctionsScript;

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

	public virtual SearchFunctions searchFunctions() {
		return searchFunctionsScript;
	}

	public virtual HelpTipsManager helpTips() {
		return helpTipsScript;
	}

	public virtual ExternalAssetFunctions externalAssetFunctions() {
		return externalAssetFunctionsScript;
	}
}
