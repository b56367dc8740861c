using UnityEngine;
using System.Collections.Generic;

// Base of the items the grid screen shows as thumbnails (views, library entries, movies, muscle actions, quizzes):
// each has a name, loads its own thumbnail and does its own job when tapped. The thumbnails' sprites are kept
// until the grid lets them all go (UnloadSprites).
[System.Serializable]
public abstract class MenuObject
{
	public string name = string.Empty;

	private static List<Sprite> loadedSprites = new List<Sprite>();

	// the item's thumbnail, as the grid's button shows it
	public abstract Sprite LoadThumbSprite();

	// the item tapped in the grid of system's items: opens or runs it
	public abstract void OnClick(string system, ReferenceManager refMan);

	// the thumbnails' sprites let go of, once the grid's buttons are gone
	public static void UnloadSprites() {
		foreach (Sprite sprite in loadedSprites) Object.Destroy(sprite);
		loadedSprites.Clear();
		Resources.UnloadUnusedAssets();
	}

	// a sprite of the whole texture, kept until UnloadSprites; none without a texture
	protected static Sprite MakeThumbSprite(Texture2D tex) {
		if (tex == null) return null;
		Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		loadedSprites.Add(sprite);
		return sprite;
	}
}
