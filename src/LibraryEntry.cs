using System.IO;
using System.Xml.Serialization;
using UnityEngine;

// A saved view or notecard of the user's library: a MenuObject kept as an XML file in
// persistentDataPath/ViewsAndNotecards (written by Save, read back by FavoritesManager.LoadLibrary),
// with its thumbnail PNG in ViewsAndNotecards/thumbs.
[System.Serializable]
public abstract class LibraryEntry : MenuObject {

	public int creationOrder;		// place in the order the entries were made (sort key)
	public string thumbFileName;	// the thumbnail's file in ViewsAndNotecards/thumbs

	[XmlIgnore]
	public Texture2D thumb;			// loaded by LoadThumbTex, null while unloaded

	// the entry's XML file: ViewsAndNotecards/<file>.view or .notecard
	public abstract string GetPath();

	// true for notecards, false for views (FavoritesManager counts a view's deletion)
	public abstract bool UseThumbnailIcon();

	public virtual string GetThumbPath() {
		return Application.persistentDataPath + "/ViewsAndNotecards/thumbs/" + thumbFileName;
	}

	public virtual void LoadThumbTex() {
		if (!File.Exists(GetThumbPath())) return;
		thumb = new Texture2D(2, 2);
		thumb.LoadImage(File.ReadAllBytes(GetThumbPath()));
	}

	public override Sprite LoadThumbSprite() {
		if (thumb == null) LoadThumbTex();
		if (thumb == null) return null;
		return Sprite.Create(thumb, new Rect(0, 0, thumb.width, thumb.height), new Vector2(0.5f, 0.5f));
	}

	// writes the entry's XML
	public virtual void Save() {
		FileStream FS = new FileStream(GetPath(), FileMode.Create);
		XmlSerializer XS = new XmlSerializer(GetType());
		XS.Serialize(FS, this);
		FS.Close();
	}

	// removes the entry's files
	public virtual void Delete() {
		File.Delete(GetPath());
		File.Delete(GetThumbPath());
	}
}
