using UnityEngine;

// One ready-made view ("quickview") read by QuickviewLoader: its names, the timeline that sets the body up, the
// extra scene it opens ("" = the body itself), the screen size it was made for, and its thumbnail.
[System.Serializable]
public class QuickviewObject : MenuObject
{
	public string shortName;
	public string fullName;
	public string timeline;
	public string scene;
	public float originalSize;

	private string thumbPath; // Resources path of its thumbnail

	public QuickviewObject(string shortName, string fullName, string timeline, string scene, float originalSize, string thumbPath) {
		this.name = shortName;
		this.shortName = shortName;
		this.fullName = fullName;
		this.timeline = timeline;
		this.scene = scene;
		this.originalSize = originalSize;
		this.thumbPath = thumbPath;
	}

	public override Sprite LoadThumbSprite() {
		return MakeThumbSprite(Resources.Load(thumbPath) as Texture2D);
	}

	// picked in the grid of system's views: the grid closes on the body, the view runs (in its extra scene,
	// loaded first if another is in), and becomes a step of the history
	public override void OnClick(string system, ReferenceManager refMan) {
		if (refMan.universalMaster.getActiveVersion() == "IPAD") refMan.uiBarManager().atlas();
		else if (refMan.activeBottomBar().isBarUP()) refMan.activeBottomBar().ToggleMenu();
		refMan.quickviewLoader().quickviewsSelection = system;
		if (scene != refMan.guiMenu().GetCurrExtraScene()) {
			refMan.guiMenu().ReloadSceneFromPreviousView(scene, timeline, string.Empty);
			refMan.quickviewLoader().quickviewsFullName = fullName;
		} else
			refMan.quickviewLoader().executeView(this);
		refMan.historyManager().recordState(timeline);
	}
}
