using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The saved views ("My Views") as the immediate-mode menus list them: each view of the library (FavoritesManager)
// as a CustomView, sorted by name or by date, with its thumbnail while the list shows. Saving, renaming, removing
// and sorting are the library's own; the current scene as a timeline is the history's.
[System.Serializable]
public class QuickviewSaver : MonoBehaviour
{
	public List<CustomView> viewList = new List<CustomView>();
	public string sortBy = "time"; // "alpha": by name; "time": in the order they were saved
	public string addedName = string.Empty; // the name of the view saved last
	public float addedTime = 0; // when it was saved (Time.time); 0 once its notice is over

	private ReferenceManager refMan;
	private List<ViewLibraryEntry> entries = new List<ViewLibraryEntry>(); // the library's entry of each view of viewList

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	public virtual void Start() {
		if (PlayerPrefs.GetString(FavoritesManager.Instance().viewsSortPreference, string.Empty) == "alpha") sortBy = "alpha";
		readViews();
	}

	// what the body shows now (camera, visible, faded and selected structures) as a timeline
	public virtual string generateTimeline() {
		return refMan.historyManager().GenerateTimeline();
	}

	// saves what the body shows as a view with a thumbnail of the screen, named name (or "Saved View"), numbered
	// if the library has that name already; addedName tells its name at once, addedTime when it is saved
	public virtual IEnumerator makeNewView(string name) {
		if (name == string.Empty) name = refMan.systemLoader().uiTextHash["saved_view"] as string;
		name = FavoritesManager.Instance().GetNextAvailableName(name, null);
		addedName = name;
		yield return StartCoroutine(FavoritesManager.Instance().MakeNewView(name));
		readViews();
		addedTime = Time.time;
	}

	public virtual void renameView(int index, string newName) {
		entries[index].name = newName;
		entries[index].Save();
		viewList[index].name = newName;
	}

	public virtual void removeView(int index) {
		FavoritesManager.Instance().DeleteElement(entries[index]);
		entries.RemoveAt(index);
		viewList.RemoveAt(index);
	}

	public virtual void alphaSort() {
		sortBy = "alpha";
		PlayerPrefs.SetString(FavoritesManager.Instance().viewsSortPreference, sortBy);
		FavoritesManager.Instance().SortByName();
		readViews();
	}

	public virtual void timeSort() {
		sortBy = "time";
		PlayerPrefs.SetString(FavoritesManager.Instance().viewsSortPreference, sortBy);
		FavoritesManager.Instance().SortByCreationOrder();
		readViews();
	}

	// the list read again from the library, and the thumbnails from start on loaded, one a frame
	public virtual IEnumerator loadViewsListThumbs(int start) {
		readViews();
		for (int i = start; i < entries.Count; i++) {
			entries[i].LoadThumbTex();
			viewList[i].thumb = entries[i].thumb;
			yield return null;
		}
		PlayerPrefs.SetInt("_vb_showSpinner", 0);
	}

	public virtual void unloadViewsListThumbs() {
		for (int i = 0; i < entries.Count; i++) {
			entries[i].thumb = null;
			viewList[i].thumb = null;
		}
		Resources.UnloadUnusedAssets();
	}

	// the library's views, in its order
	private void readViews() {
		entries.Clear();
		viewList.Clear();
		foreach (LibraryEntry entry in FavoritesManager.Instance().entryList) {
			ViewLibraryEntry view = entry as ViewLibraryEntry;
			if (view == null) continue;
			entries.Add(view);
			viewList.Add(new CustomView(view.name, view.timeline, viewList.Count, view.gender, view.scene));
			viewList[viewList.Count - 1].thumb = view.thumb;
		}
	}
}
