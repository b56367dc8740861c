using UnityEngine;

// A pin at the screen's edge standing for a structure, with its label.
[System.Serializable]
public class pinStructure
{
	public Vector2 pinPosition;
	public string pinID;
	public labelStructure pinLabel;

	public pinStructure(Vector2 position, string id, labelStructure label) {
		pinPosition = position;
		pinID = id;
		pinLabel = label;
	}
}
