using UnityEngine;

// Loads and runs the ready-made views ("quickviews"); the current view is kept as its timeline.
[System.Serializable]
public class QuickviewLoader : MonoBehaviour
{
	// the whole body, seen from the front
	public string defaultTimeline = "{0|0|cameraMove|0|0|0|0|0|20}{0||enableRender|component}";
	public string currQuickviewsTimeline;
	public string lastQuickviewsTimeline;

	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		currQuickviewsTimeline = defaultTimeline;
		lastQuickviewsTimeline = defaultTimeline;
	}

	// the current view from its start: what it shows and where its camera is
	public virtual void reloadCurrentView() {
		StartCoroutine(refMan.timelineManager().initTimeline(currQuickviewsTimeline));
	}

	// everything the current view shows, shown again, leaving the camera where it is
	public virtual void showAllCurrentView() {
		string timeline = string.Empty;
		foreach (string command in currQuickviewsTimeline.Split('}'))
			if (command.Length > 0 && command.IndexOf("|cameraMove|") < 0) timeline += command + "}";
		StartCoroutine(refMan.timelineManager().initTimeline(timeline));
	}
}
