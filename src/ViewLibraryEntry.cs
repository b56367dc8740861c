using System.IO;
using UnityEngine;

// A saved view of the user's library: the scene as a timeline string, with the gender and the extra scene it was
// saved with; opening it runs it through the menu as a custom view.
[System.Serializable]
public class ViewLibraryEntry : LibraryEntry {

	public string timeline;
	public string gender;		// "male" or "female"
	public string scene;		// extra scene loaded with the view ("" = none)

	public ViewLibraryEntry() {
	}

	public ViewLibraryEntry(string name, string timeline, string gender, string scene) {
		this.name = name;
		this.timeline = timeline;
		this.gender = gender;
		this.scene = scene;
		thumbFileName = System.DateTime.Now.Ticks + ".png";
	}

	public override string GetPath() {
		return Application.persistentDataPath + "/ViewsAndNotecards/" + Path.GetFileNameWithoutExtension(thumbFileName) + ".view";
	}

	public override bool UseThumbnailIcon() {
		return false;
	}

	// picked on the grid's favourites page: the grid closes on the body, and the view runs
	public override void OnClick(string system, ReferenceManager refMan) {
		if (refMan.universalMaster.getActiveVersion() == "IPAD") refMan.uiBarManager().atlas();
		else if (refMan.activeBottomBar().isBarUP()) refMan.activeBottomBar().ToggleMenu();
		refMan.guiMenu().ConvertAndRunCustomView(this);
	}
}
