using UnityEngine;

// A notecard as the IMGUI menus (guiMenu, guiMenu_iPhone) show it: the library's notecard entry seen through
// the names those menus use.
[System.Serializable]
public class CustomNotecard {

	public NotecardLibraryEntry entry;

	public CustomNotecard(NotecardLibraryEntry entry) {
		this.entry = entry;
	}

	public virtual string actualName {
		get { return entry.name; } }

	public virtual Texture2D thumb {
		get { return entry.thumb; } }

	public virtual int fileWidth {
		get { return entry.fileWidth; } }

	public virtual int fileHeight {
		get { return entry.fileHeight; } }
}
