using UnityEngine;

// A view that is not one of the ready-made ones: a saved view of "My Views", a shared link's view, a bone's
// landmark view. It holds what QuickviewLoader.executeCustomView runs: its timeline, the body (gender) and the
// extra scene it was made in, and, for a saved view, its name and thumbnail.
[System.Serializable]
public class CustomView
{
	public string name;
	public string timeline;
	public string gender;
	public string scene; // the extra scene ("" = the body itself)
	public Texture2D thumb; // loaded by QuickviewSaver.loadViewsListThumbs, null when not loaded

	// number: its place among the saved views of the older saver (-1: not a saved view); nothing reads it now
	public CustomView(string name, string timeline, int number, string gender, string scene) {
		this.name = name;
		this.timeline = timeline;
		this.gender = gender;
		this.scene = scene;
	}

	// thumbFileName, system, isNotecard and fileName are the older saver's record of the view; callers pass them
	// empty and nothing reads them now, so they are not kept
	public CustomView(string name, string timeline, string thumbFileName, string gender, string scene, string system, bool isNotecard, string fileName) {
		this.name = name;
		this.timeline = timeline;
		this.gender = gender;
		this.scene = scene;
	}
}
