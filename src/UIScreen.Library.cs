using UnityEngine;

// UIScreen's members that use the library (kept apart from UIScreen.cs, which builds without the library classes).
public partial class UIScreen : MonoBehaviour
{
	// the library of saved views and notecards
	protected virtual LibraryManager libraryManager {
		get { return FavoritesManager.Instance(); }
	}

	public virtual void ExecuteCustomView(ViewLibraryEntry entry) {

	}
}
