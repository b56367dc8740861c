using UnityEngine;
using System.Collections.Generic;

// The drawing overlay of draw mode. While it is active, a finger dragged over the screen draws marker strokes
// into a screen-sized texture (the menu shows it at texturePosition), except inside the menu's off-limit zones
// (the draw bubble, the bottom bar, the notes) and while the menu says drawing must stop. Drawing is not
// rendered here: each stroke is kept as the texture pixels it passes through, with its colour.
[System.Serializable]
public class Telestrater : MonoBehaviour
{
	// One line drawn without lifting the finger: its colour and the texture pixels it passes through (from the top left).
	[System.Serializable]
	public class Stroke
	{
		public Color color;
		public List<Vector2> points = new List<Vector2>();
	}

	public Rect texturePosition;
	public int textureWidth;
	public int textureHeight;
	public List<Stroke> strokes = new List<Stroke>();

	private ReferenceManager refMan;
	private bool active = false;
	private string colorMode = "LIGHT";
	private Color penColor;
	private Dictionary<string, Rect> offLimitZones = new Dictionary<string, Rect>();
	private Stroke currentStroke = null;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		useMarker();
	}

	// Draw mode opens on a clean screen-sized texture and closes wiping what was drawn.
	public virtual void setActive(bool drawFlag) {
		active = drawFlag;
		strokes.Clear();
		currentStroke = null;
		if (drawFlag) {
			textureWidth = Screen.width;
			textureHeight = Screen.height;
			texturePosition = new Rect(0, 0, Screen.width, Screen.height);
		}
	}

	public virtual bool telestraterIsActive() {
		return active;
	}

	// The menu's skin: "DARK" or "LIGHT"; the marker takes the colour that shows on it.
	public virtual void setColorMode(string mode) {
		colorMode = mode;
		useMarker();
	}

	public virtual void useMarker() {
		penColor = (colorMode == "DARK") ? Color.white : Color.black;
	}

	// Zones are screen rects counted from the top left, as the menu's GUI rects are.
	public virtual void addOffLimitZone(string zoneName, Rect zone) {
		offLimitZones[zoneName] = zone;
	}

	public virtual void updateOffLimitZone(string zoneName, Rect zone) {
		offLimitZones[zoneName] = zone;
	}

	public virtual void Update() {
		if (!active) return;

		// one finger (or the mouse) draws; lifting it, or a second finger, ends the stroke
		bool down = Input.touchCount == 1 || (Input.touchCount == 0 && Input.GetMouseButton(0));
		if (!down) {
			currentStroke = null;
			return;
		}

		Vector2 screenPos = (Input.touchCount == 1) ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
		Vector2 guiPos = new Vector2(screenPos.x, Screen.height - screenPos.y);

		if (refMan.guiMenu().shouldStopTelestraterDrawing() || !texturePosition.Contains(guiPos) || inOffLimitZone(guiPos)) {
			currentStroke = null;
			return;
		}

		Vector2 pixel = new Vector2(Mathf.Floor((guiPos.x - texturePosition.x) * textureWidth / texturePosition.width),
		                            Mathf.Floor((guiPos.y - texturePosition.y) * textureHeight / texturePosition.height));

		if (currentStroke == null) {
			currentStroke = new Stroke();
			currentStroke.color = penColor;
			strokes.Add(currentStroke);
		}
		if (currentStroke.points.Count == 0 || currentStroke.points[currentStroke.points.Count - 1] != pixel)
			currentStroke.points.Add(pixel);
	}

	private bool inOffLimitZone(Vector2 guiPos) {
		foreach (Rect zone in offLimitZones.Values)
			if (zone.Contains(guiPos)) return true;
		return false;
	}
}
