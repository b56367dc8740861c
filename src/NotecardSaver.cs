using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The IMGUI menus' notecards: the notecard entries of the library (FavoritesManager), listed, named, made,
// renamed and removed there.
[System.Serializable]
public class NotecardSaver : MonoBehaviour {

	bool saving = false;

	// the library's notecards, in its order
	public virtual List<CustomNotecard> notecardList {
		get {
			List<CustomNotecard> list = new List<CustomNotecard>();
			foreach (LibraryEntry entry in FavoritesManager.Instance().entryList)
				if (entry is NotecardLibraryEntry)
					list.Add(new CustomNotecard(entry as NotecardLibraryEntry));
			return list;
		}
	}

	// a name no library entry has yet: the name itself, else the name with the next free number
	public virtual string getNewNotecardName(string system, string name, bool append) {
		return FavoritesManager.Instance().GetNextAvailableName(name, null);
	}

	// screenshots the screen as a new notecard of the system
	public virtual IEnumerator makeNewNotecard(string system, string name) {
		saving = true;
		yield return StartCoroutine(FavoritesManager.Instance().MakeNewNotecard(name, system));
		saving = false;
	}

	public virtual bool isCurrentlySaving() {
		return saving;
	}

	public virtual void renameNotecard(int index, string newName) {
		NotecardLibraryEntry entry = notecardList[index].entry;
		if (newName != string.Empty)	// an empty name keeps the old one, as My Views does
			entry.name = newName;
		entry.Save();
		FavoritesManager.Instance().Sort();
	}

	public virtual void removeNotecard(int index) {
		FavoritesManager.Instance().DeleteElement(notecardList[index].entry);
	}

	public virtual void loadNotecardThumbs() {
		foreach (CustomNotecard notecard in notecardList)
			notecard.entry.LoadThumbTex();
	}

	public virtual void unloadNotecardThumbs() {
		foreach (CustomNotecard notecard in notecardList)
			notecard.entry.thumb = null;
		Resources.UnloadUnusedAssets();
	}

	public virtual Texture2D loadNotecardImage(CustomNotecard notecard) {
		return notecard.entry.LoadImage();
	}

	public virtual bool hasPreviousNotecard(CustomNotecard notecard) {
		return indexOf(notecard) > 0;
	}

	public virtual bool hasNextNotecard(CustomNotecard notecard) {
		return indexOf(notecard) < notecardList.Count - 1;
	}

	public virtual CustomNotecard getPreviousNotecard(CustomNotecard notecard) {
		return notecardList[indexOf(notecard) - 1];
	}

	public virtual CustomNotecard getNextNotecard(CustomNotecard notecard) {
		return notecardList[indexOf(notecard) + 1];
	}

	// place of the notecard's entry in notecardList
	int indexOf(CustomNotecard notecard) {
		return notecardList.FindIndex(n => n.entry == notecard.entry);
	}
}
