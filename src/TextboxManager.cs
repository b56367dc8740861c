using UnityEngine;
using System.Collections.Generic;

// The notes of draw mode: text boxes placed on the screen with a double tap.
[System.Serializable]
public class TextboxManager : MonoBehaviour
{
	public static bool modifiedSinceLastSave = false;

	public Vector2 newTextboxSize = new Vector2(200, 60);

	private List<Textbox> textboxes = new List<Textbox>();

	// the note a finger moves (and where on it the finger holds it), the note two fingers resize, the note being typed into
	private Textbox draggedTextbox = null;
	private Vector2 dragOffset;
	private Textbox pinchedTextbox = null;
	private Rect pinchStartLocation;
	private float pinchStartDistance;
	private Textbox editedTextbox = null;
	private TouchScreenKeyboard keyboard = null;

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

	// the note under a finger (the last placed lies on top), or null; positions are counted from the top left
	private Textbox TextboxAt(Vector2 fingerPos) {
		for (int i = textboxes.Count - 1; i >= 0; i--)
			if (textboxes[i].location.Contains(fingerPos)) return textboxes[i];
		return null;
	}

	public virtual void BeginDrag(Vector2 fingerPos) {
		draggedTextbox = TextboxAt(fingerPos);
		if (draggedTextbox != null)
			dragOffset = fingerPos - draggedTextbox.location.position;
	}

	public virtual void MoveDrag(Vector2 fingerPos) {
		if (draggedTextbox == null) return;
		draggedTextbox.location.position = fingerPos - dragOffset;
		modifiedSinceLastSave = true;
	}

	public virtual void EndDrag(Vector2 fingerPos) {
		MoveDrag(fingerPos);
		draggedTextbox = null;
	}

	// two fingers about a note resize it about its centre, as far as they spread or close
	public virtual void BeginPinch(Vector2 fingerPos1, Vector2 fingerPos2) {
		pinchedTextbox = TextboxAt((fingerPos1 + fingerPos2) * 0.5f);
		if (pinchedTextbox != null) {
			pinchStartLocation = pinchedTextbox.location;
			pinchStartDistance = Vector2.Distance(fingerPos1, fingerPos2);
		}
	}

	public virtual void MovePinch(Vector2 fingerPos1, Vector2 fingerPos2) {
		if (pinchedTextbox == null) return;
		float scale = Vector2.Distance(fingerPos1, fingerPos2) / pinchStartDistance;
		Vector2 center = pinchStartLocation.center;
		Vector2 size = pinchStartLocation.size * scale;
		pinchedTextbox.location = new Rect(center.x - size.x / 2, center.y - size.y / 2, size.x, size.y);
		modifiedSinceLastSave = true;
	}

	public virtual void EndPinch(Vector2 fingerPos1, Vector2 fingerPos2) {
		MovePinch(fingerPos1, fingerPos2);
		pinchedTextbox = null;
	}

	// a note is being moved, resized or typed into (the open keyboard is the note's)
	public virtual bool InteractingWithTextbox() {
		return draggedTextbox != null || pinchedTextbox != null || editedTextbox != null;
	}

	// Draws the notes (in OnGUI); tapping one opens the keyboard on its text, and the typed text goes into it.
	public virtual void Draw() {
		if (editedTextbox != null && (keyboard.done || keyboard.wasCanceled)) {
			if (keyboard.done && keyboard.text != editedTextbox.text) {
				editedTextbox.text = keyboard.text;
				modifiedSinceLastSave = true;
			}
			editedTextbox = null;
			keyboard = null;
		}

		foreach (Textbox box in textboxes) {
			if (GUI.Button(box.location, box.text, "textbox") && editedTextbox == null) {
				editedTextbox = box;
				keyboard = TouchScreenKeyboard.Open(box.text, TouchScreenKeyboardType.Default, false, true, false, false, string.Empty);
			}
		}
	}

	public virtual void DestroyTextboxes() {
		textboxes.Clear();
		draggedTextbox = null;
		pinchedTextbox = null;
		editedTextbox = null;
		keyboard = null;
		modifiedSinceLastSave = false;
	}

	// closing the notes would lose notes changed since they were last saved
	public virtual bool ShouldPromptSaveOnClose() {
		return textboxes.Count > 0 && modifiedSinceLastSave;
	}
}
