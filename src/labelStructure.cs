using UnityEngine;

// A label on a structure: the line from the label circle (startPoint) to the structure (endPoint), its text and size.
[System.Serializable]
public class labelStructure
{
	public Vector2 startPoint;
	public Vector2 endPoint;
	public string labelText;
	public string labelID;
	public Color secretColor;
	public int labelWidth;
	public int labelHeight;
	public GameObject labelObject;
	public float circleAngle;
	public bool isPin;

	public labelStructure(Vector2 start, Vector2 end, string text, string id, Color color, int width, int height, GameObject obj, float angle, bool pin) {
		startPoint = start;
		endPoint = end;
		labelText = text;
		labelID = id;
		secretColor = color;
		labelWidth = width;
		labelHeight = height;
		labelObject = obj;
		circleAngle = angle;
		isPin = pin;
	}
}
