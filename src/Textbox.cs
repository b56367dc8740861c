using UnityEngine;

// One note of draw mode: where it stands on the screen and what it says.
[System.Serializable]
public class Textbox
{
	public Rect location;
	public string text = string.Empty;
}
