using System.IO;
using UnityEngine;

// A saved notecard of the user's library: a screenshot of the whole screen (its PNG in ViewsAndNotecards/imgs,
// a thumbnail in thumbs) with the system it was made in; opening it shows it in the notecard display.
[System.Serializable]
public class NotecardLibraryEntry : LibraryEntry {

	public string systemName;
	public string targetImgPath;		// the image's file in ViewsAndNotecards/imgs
	public int fileWidth, fileHeight;	// the image's size

	public NotecardLibraryEntry() {
	}

	public NotecardLibraryEntry(string name, string systemName) {
		this.name = name;
		this.systemName = systemName;
		string fileName = System.DateTime.Now.Ticks.ToString();
		targetImgPath = fileName + ".png";
		thumbFileName = fileName + "_thumb.png";
		fileWidth = Screen.width;		// the image is a screenshot of the screen
		fileHeight = Screen.height;
	}

	public override string GetPath() {
		return Application.persistentDataPath + "/ViewsAndNotecards/" + Path.GetFileNameWithoutExtension(targetImgPath) + ".notecard";
	}

	public virtual string GetTargetImgPath() {
		return Application.persistentDataPath + "/ViewsAndNotecards/imgs/" + targetImgPath;
	}

	public override bool UseThumbnailIcon() {
		return true;
	}

	// the full-size image
	public virtual Texture2D LoadImage() {
		Texture2D img = new Texture2D(2, 2);
		img.LoadImage(File.ReadAllBytes(GetTargetImgPath()));
		return img;
	}

	public override void OnClick(string system, ReferenceManager refMan) {
		NotecardDisplayUIScreen.instance.ActivateNotecardDisplay(name, LoadImage());
	}

	public override void Delete() {
		base.Delete();
		File.Delete(GetTargetImgPath());
	}
}
