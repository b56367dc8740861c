using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

// Loads and runs the ready-made views ("quickviews"); the current view is kept as its timeline.
// The views come from quickviews/quickviews.xml: one list per system of the menus (the male body's own list for a
// system whose views differ by body), the views of each muscle of the muscle pack, and the view of each muscle action.
[System.Serializable]
public class QuickviewLoader : MonoBehaviour
{
	// the whole body, seen from the front
	public string defaultTimeline = "{0|0|cameraMove|0|0|0|0|0|20}{0||enableRender|component}";
	public string currQuickviewsTimeline;
	public string lastQuickviewsTimeline;

	public List<QuickviewObject> regionalViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> skeletalViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> digestiveViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> circulatoryViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> nervousViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> muscularViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> maleReproductiveViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> reproductiveViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> respiratoryViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> maleUrinaryViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> urinaryViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> lymphaticViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> endocrineViewlist = new List<QuickviewObject>();
	public List<QuickviewObject> sensesViewlist = new List<QuickviewObject>();

	// the same lists for the grid screen, keyed "<system>" and "<system>_male"
	public Dictionary<string, List<MenuObject>> viewList = new Dictionary<string, List<MenuObject>>();

	// muscle id -> MuscleView: the muscle's attachments, nerves, blood supply and all of it (the muscle pack)
	public Hashtable iapMuscleViews = new Hashtable();

	public string quickviewsSelection = string.Empty; // the system whose views the menu lists ("" = a view is showing)
	public string lastQuickviewsSelection = "skeletal"; // the system of the view that was picked last
	public string quickviewsFullName = string.Empty; // the full name of the view showing
	public float quickviewsScale = 848; // the screen size the view showing was made for

	private ReferenceManager refMan;
	private const float customViewSize = 848; // the screen size saved and shared views are taken as made for
	private QuickviewObject currentView;
	private Hashtable actionViews = new Hashtable(); // muscle action name -> QuickviewObject

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		currQuickviewsTimeline = defaultTimeline;
		lastQuickviewsTimeline = defaultTimeline;
		currentView = new QuickviewObject(string.Empty, string.Empty, defaultTimeline, string.Empty, quickviewsScale, string.Empty);
		readQuickviews();
	}

	// the view that shows now (the default whole body before any is picked)
	public virtual QuickviewObject getCurrentView() {
		return currentView;
	}

	// runs a ready-made view, which becomes the current one; the menu's system becomes the last picked
	public virtual void executeView(QuickviewObject view) {
		currentView = view;
		quickviewsFullName = view.fullName;
		quickviewsScale = view.originalSize;
		closeSelection();
		run(view.timeline);
	}

	// runs a saved, shared or landmark view, which becomes the current one
	public virtual void executeCustomView(CustomView view) {
		currentView = new QuickviewObject(view.name, view.name, view.timeline, view.scene, customViewSize, string.Empty);
		if (view.name != string.Empty) quickviewsFullName = view.name;
		quickviewsScale = customViewSize;
		closeSelection();
		run(view.timeline);
	}

	// the phone's menus run a view by its timeline, in the extra scene they have loaded for it
	public virtual void executeIPhoneView(string timeline) {
		currentView = new QuickviewObject(string.Empty, string.Empty, timeline, refMan.guiMenu().getExtraScene(), quickviewsScale, string.Empty);
		run(timeline);
	}

	// the muscle pack's views of the muscle with this id
	public virtual void executeAttachmentsView(string id) {
		executeView((iapMuscleViews[id] as MuscleView).attachments);
	}

	public virtual void executeDetailsView(string id) {
		executeView((iapMuscleViews[id] as MuscleView).all);
	}

	// the view a muscle action plays in (none for an action the data has no view for), then the action plays
	public virtual void executeAction(ActionAnimationObject action) {
		QuickviewObject view = actionViews[action.name] as QuickviewObject;
		if (view != null) executeView(view);
		refMan.muscleActions().playAction(action);
	}

	// the current view from its start: what it shows and where its camera is
	public virtual void reloadCurrentView() {
		StartCoroutine(refMan.timelineManager().initTimeline(currQuickviewsTimeline));
	}

	// everything the current view shows, shown again, leaving the camera and the selection as they are (the content
	// box, told of the selection again, keeps its page: ContentBoxIPhone.justPressedShowOthers)
	public virtual void showAllCurrentView() {
		refMan.timelineManager().showTimeline(currQuickviewsTimeline);
		refMan.selectionFunctions().setLastSelectedObject(refMan.selectionFunctions().lastSelectedObject, string.Empty);
	}

	private void run(string timeline) {
		currQuickviewsTimeline = timeline;
		StartCoroutine(refMan.timelineManager().initTimeline(timeline));
	}

	// a view picked from a system's menu closes the menu: the system becomes the last picked
	private void closeSelection() {
		if (quickviewsSelection == string.Empty) return;
		lastQuickviewsSelection = quickviewsSelection;
		quickviewsSelection = string.Empty;
	}

	// quickviews/quickviews.xml:
	//   <system name="skeletal" thumbs="Skel"> <qv short=".." full=".." scene=".." size=".."><timeline>..</timeline></qv> ... </system>
	//   (scene: the extra scene the view opens, "" = the body; size: the screen size the view was made for)
	//   <muscle id=".."> <attachments ..>, <nerves ..>, <blood ..>, <all ..> each like a qv </muscle>
	//   <action name=".." ..><timeline>..</timeline></action>
	// a view's thumbnail is quickviews_iPhone/thumbnails/<thumbs>_thumb_<NN>, NN its place in its system from 01
	private void readQuickviews() {
		Dictionary<string, List<QuickviewObject>> lists = new Dictionary<string, List<QuickviewObject>>();
		lists["regional"] = regionalViewlist;
		lists["skeletal"] = skeletalViewlist;
		lists["digestive"] = digestiveViewlist;
		lists["circulatory"] = circulatoryViewlist;
		lists["nervous"] = nervousViewlist;
		lists["muscular"] = muscularViewlist;
		lists["reproductive_male"] = maleReproductiveViewlist;
		lists["reproductive"] = reproductiveViewlist;
		lists["respiratory"] = respiratoryViewlist;
		lists["urinary_male"] = maleUrinaryViewlist;
		lists["urinary"] = urinaryViewlist;
		lists["lymphatic"] = lymphaticViewlist;
		lists["endocrine"] = endocrineViewlist;
		lists["senses"] = sensesViewlist;
		foreach (string key in lists.Keys) viewList[key] = new List<MenuObject>();

		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load("quickviews/quickviews") as TextAsset).text);
		foreach (XmlElement system in doc.DocumentElement.SelectNodes("system")) {
			string key = system.GetAttribute("name");
			foreach (XmlElement qv in system.SelectNodes("qv")) {
				int number = lists[key].Count + 1;
				QuickviewObject view = readView(qv, "quickviews_iPhone/thumbnails/" + system.GetAttribute("thumbs") + "_thumb_" + (number < 10 ? "0" : string.Empty) + number);
				lists[key].Add(view);
				viewList[key].Add(view);
			}
		}
		foreach (XmlElement muscle in doc.DocumentElement.SelectNodes("muscle"))
			iapMuscleViews[muscle.GetAttribute("id")] = new MuscleView(readView(muscle["attachments"], string.Empty), readView(muscle["nerves"], string.Empty), readView(muscle["blood"], string.Empty), readView(muscle["all"], string.Empty));
		foreach (XmlElement action in doc.DocumentElement.SelectNodes("action"))
			actionViews[action.GetAttribute("name")] = readView(action, string.Empty);
	}

	private QuickviewObject readView(XmlElement data, string thumbPath) {
		float size = float.Parse(data.GetAttribute("size"), CultureInfo.InvariantCulture);
		return new QuickviewObject(data.GetAttribute("short"), data.GetAttribute("full"), data["timeline"].InnerText.Trim(), data.GetAttribute("scene"), size, thumbPath);
	}
}
