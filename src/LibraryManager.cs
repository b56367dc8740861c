using System;
using System.Collections;
using UnityEngine;

// Base of the user's library of saved views and notecards (FavoritesManager holds the entries and does the work).
[System.Serializable]
public abstract class LibraryManager : MonoBehaviour {

	// PlayerPrefs key of the library's sort order ("alpha" or "time")
	public abstract string
	viewsSortPreference {
		get; }

	public abstract void Awake();

	/*** loading/unloading library ***/
	public abstract void LoadLibrary();
	public abstract IEnumerator LoadAllThumbs(Action OnComplete);
	public abstract IEnumerator LoadThumbs(int start, int end, Action OnComplete);
	public abstract void UnloadAllThumbs();

	/*** accessing elements ***/
	public abstract string GetNextAvailableName(string baseName, bool? targetTypeIsView);
	public abstract LibraryEntry GetElementNamed(string name);
	public abstract LibraryEntry GetElementNamed(string name, bool? targetTypeIsView);

	/*** manipulating elements ***/
	public abstract void AddElement(LibraryEntry entry);
	public abstract void DeleteElement(LibraryEntry entry);

	/*** sorting ***/
	public abstract void Sort();
	public abstract void SortByCreationOrder();
	public abstract void SortByName();

	public abstract void ConvertAllOldViewsAndNotecards();

	/**** making new elements ****/
	public abstract void StartMakeNewView(string newName);
	public abstract IEnumerator MakeNewView(string newName);
	public abstract void StartMakeNewNotecard(string newName, string systemName);
	public abstract IEnumerator MakeNewNotecard(string newName, string systemName);
}
