using UnityEngine;
using System.Collections.Generic;

// The notes of draw mode: text boxes placed on the screen with a double tap.
[System.Serializable]
public class TextboxManager : MonoBehaviour
{
	public static bool modifiedSinceLastSave = false;

	public Vector2 newTextboxSize = new Vector2(200, 60);

	private List<Textbox> textboxes = new List<Textbox>();

	public virtual List<Textbox> GetTextboxes() {
		return textboxes;
	}

	// a new note centred where the screen was double tapped (fingerPos counted from the top left)
	public virtual void DoubleTap(Vector2 fingerPos) {
		Textbox box = new Textbox();
		box.location = new Rect(fingerPos.x - newTextboxSize.x / 2, fingerPos.y - newTextboxSize.y / 2, newTextboxSize.x, newTextboxSize.y);
		textboxes.Add(box);
		modifiedSinceLastSave = true;
	}
}
