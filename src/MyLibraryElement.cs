using UnityEngine;
using System;
using UnityEngine.UI;

// One saved view or notecard in the library grid: its thumbnail button opens the entry, and in edit mode its
// delete button removes it and its name button renames it through the on-screen keyboard.
[System.Serializable]
public class MyLibraryElement : MonoBehaviour
{
	public Button activateBtn;		// shows the thumbnail in its child "Thumbnail" (as GridScreen's thumbnail buttons)
	public Button deleteBtn;
	public Button renameBtn;		// shows the name (in its child Text)
	public GameObject editOnBg;
	public GameObject editOffBg;

	LibraryEntry entry;
	Action onChanged;
	TouchScreenKeyboard keyboard;

	// shows the entry and wires the buttons to it; onChanged runs once the library has changed
	public virtual void LinkWithLibrary(LibraryEntry entry, ReferenceManager refMan, Action onChanged) {
		this.entry = entry;
		this.onChanged = onChanged;

		activateBtn.transform.Find("Thumbnail").GetComponent<Image>().sprite = entry.LoadThumbSprite();
		renameBtn.GetComponentInChildren<Text>().text = entry.name;

		activateBtn.onClick.AddListener(() => entry.OnClick("favorites", refMan));
		deleteBtn.onClick.AddListener(() => {
			FavoritesManager.Instance().DeleteElement(entry);
			onChanged();
		});
		renameBtn.onClick.AddListener(() => {
			keyboard = TouchScreenKeyboard.Open(entry.name, TouchScreenKeyboardType.Default, false, false, false, false, string.Empty);
		});
	}

	public virtual void Update() {
		if (keyboard == null) return;
		if (keyboard.wasCanceled) keyboard = null;
		else if (keyboard.done) {
			if (keyboard.text != string.Empty)	// an empty name keeps the old one, as the phone's My Views does
				entry.name = keyboard.text;
			keyboard = null;
			entry.Save();
			FavoritesManager.Instance().Sort();
			onChanged();
		}
	}
}
