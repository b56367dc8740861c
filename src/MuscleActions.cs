using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

// The muscle actions and their player. muscleactions/actions lists them:
//   <action id="1" name="..." thumb="..." duration="seconds" timeline="{...}"><muscle id="..."/>...</action>
// (each <muscle> is a muscle whose IAP view offers the action). playAction runs an action's view and plays it
// for its duration; animation mode lasts while its view is the current view.
[System.Serializable]
public class MuscleActions : MonoBehaviour
{
	public Toggle playPauseToggle; // the content box's play/pause button
	public Toggle loopToggle; // the content box's loop button: on, the action plays again at its end

	private ReferenceManager refMan;
	private List<ActionAnimationObject> actionList = new List<ActionAnimationObject>();
	private Hashtable defToActions = new Hashtable(); // muscle id -> List<string> of its actions' names
	private ActionAnimationObject currentAction;
	private bool playing = false;
	private bool wasPlaying = false;
	private float playTime = 0;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		readActions();
	}

	private void readActions() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load("muscleactions/actions") as TextAsset).text);
		foreach (XmlElement element in doc.GetElementsByTagName("action")) {
			ActionAnimationObject action = new ActionAnimationObject(int.Parse(element.GetAttribute("id")), element.GetAttribute("name"), element.GetAttribute("thumb"), element.GetAttribute("timeline"), float.Parse(element.GetAttribute("duration"), System.Globalization.CultureInfo.InvariantCulture));
			actionList.Add(action);
			foreach (XmlElement muscle in element.GetElementsByTagName("muscle")) {
				string id = muscle.GetAttribute("id");
				if (defToActions[id] == null)
					defToActions[id] = new List<string>();
				(defToActions[id] as List<string>).Add(action.name);
			}
		}
	}

	// runs the action's view and plays the action from its start
	public virtual void playAction(ActionAnimationObject action) {
		currentAction = action;
		refMan.quickviewLoader().currQuickviewsTimeline = action.timeline;
		StartCoroutine(refMan.timelineManager().initTimeline(action.timeline));
		playTime = 0;
		playing = true;
		wasPlaying = false;
	}

	public virtual void Update() {
		if (!playing)
			return;
		if (!animationModeIsOn()) {
			playing = false;
			return;
		}
		playTime += Time.deltaTime;
		if (playTime >= currentAction.duration && loopToggle.getState())
			playTime = 0;
		else if (playTime >= currentAction.duration) {
			playTime = currentAction.duration;
			playing = false;
			refMan.contentBox().AnimationIsDone();
		}
		refMan.contentBox().GetActionSlider().value = playTime / currentAction.duration;
	}

	// the content box's play/pause button: pauses, resumes, or plays the action again once it has ended
	public virtual void PlayPause() {
		if (!playing && playTime >= currentAction.duration)
			playTime = 0;
		playing = !playing;
		togglePlayPauseButton(playing);
	}

	public virtual void ToggleLoop() {
		loopToggle.setState(!loopToggle.getState());
	}

	// the content box's slider (0 to 1 over the action): moving it sets the play time
	public virtual void SetTime(float value) {
		playTime = value * currentAction.duration;
	}

	// an action is on until another view replaces its view
	public virtual bool animationModeIsOn() {
		return currentAction != null && refMan.quickviewLoader().currQuickviewsTimeline == currentAction.timeline;
	}

	public virtual bool isPlaying() {
		return playing;
	}

	public virtual void pauseAnimation() {
		playing = false;
	}

	public virtual void togglePlayPauseButton(bool val) {
		playPauseToggle.setState(val);
	}

	// whether the action was playing when the menu opened over it, for resumePlay when the menu closes
	public virtual void setWasPlaying(bool val) {
		wasPlaying = val;
	}

	public virtual void resumePlay() {
		if (wasPlaying && animationModeIsOn()) {
			playing = true;
			togglePlayPauseButton(true);
		}
		wasPlaying = false;
	}

	public virtual string GetCurrentActionName() {
		return (currentAction != null) ? currentAction.name : string.Empty;
	}

	// the names of the actions of a muscle; null when it has none
	public virtual List<string> GetDefToActions(string muscleId) {
		return defToActions[muscleId] as List<string>;
	}

	public virtual ActionAnimationObject GetActionByName(string actionName) {
		return actionList.Find(action => action.name == actionName);
	}

	public virtual int GetActionCount() {
		return actionList.Count;
	}

	public virtual MenuObject GetActionAtIndex(int index) {
		return actionList[index];
	}
}
