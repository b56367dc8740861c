using UnityEngine;
using UnityEngine.UI;

// The content box: the uGUI panel that shows the selected structure (its name, Latin name, breadcrumb,
// definition, diseases, pronunciation, visibility buttons) and the skeletal and muscle IAP views.
// ContentBoxIPhone is the one the app has; refMan.contentBox() gives it.
[System.Serializable]
public abstract class ContentBox : MonoBehaviour, IContentBox
{
	// the visibility toggles in use: the content box's own, or the quiz screen's while a quiz runs
	public abstract Toggle activeHideToggle { get; }
	public abstract Toggle activeFadeToggle { get; }
	public abstract Toggle activeHideOthersToggle { get; }
	public abstract Toggle activeFadeOthersToggle { get; }

	public abstract void Awake();
	public abstract void Start();
	public abstract void OnEnable();

	public abstract GameObject GetLastIAPObject();
	public abstract void UpdateSeparatorLine();
	public abstract void UpdateMuscleLine();

	// its buttons
	public abstract void BreadcrumbButton();
	public abstract void MuscleMenuButton();
	public abstract void AudioButton(Toggle buttonObj);
	public abstract void LandmarkAudioButton(Toggle buttonObj);
	public abstract void DefinitionButton();
	public abstract void DiseasesButton();
	public abstract void IAPButton();
	public abstract void MultiSelect();
	public abstract void Hide();
	public abstract void Fade();
	public abstract void HideOthers();
	public abstract void FadeOthers();
	public abstract void HelpToggle();
	public abstract void FullscreenToggle();

	// the muscle IAP view and its muscle actions
	public abstract void LoadAction(ActionAnimationObject action);
	public abstract void AttachmentsView();
	public abstract void BloodSupplyView();
	public abstract void InnervationView();
	public abstract void DetailsView();
	public abstract Slider GetActionSlider();
	public abstract void AnimationIsDone();
	public abstract void GoToAction(string name);
	public abstract void ExitAction();
	public abstract bool InIAPView();
	public abstract void ResetIAP();

	public abstract bool DoesNIHExist(GameObject obj);
	public abstract void Refresh();
	public abstract void TurnOffHelpToggle();
	public abstract void ToggleVisibilityButtons(string inValue);
	public abstract void UpdateVisibilityButtons();
	public abstract bool IsVisibilityObjectShowing();
	public abstract void SetMultiSelectToggle(bool val);
	public abstract void SetLandmark(string name, string latin, string text, string id);
	public abstract void UpdateFromRotation();
	public abstract void OnSelectObject(GameObject obj);
	public abstract void SetGOActive(bool newValue);
	public abstract void UpdateHelpButton(bool val);
	public abstract void UpdateColors(bool isBlack);

	// gestures that start on the box are the box's, not the body's
	public abstract bool PointInBounds(Vector2 pos);
	public abstract bool InteractingWithContentBox();
	public abstract void OnGestureBegan(Vector2 fPos);
	public abstract void OnDragEnd(Vector2 fPos);
}
