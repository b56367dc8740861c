using System;
using UnityEngine;
using UnityEngine.UI;

// Keeps the phone's search results list (a uGUI RectTransform) the size of the screen in its current orientation,
// less the room the menu's bars and the search field take; iPhoneOrientationManager calls UpdateSize on each turn.
[System.Serializable]
public class SearchResultsResizer : MonoBehaviour
{
	public float barSize = 124;			// the menu's bars: above and below it in portrait, beside it in landscape
	public float searchFieldHeight = 100;	// the search field above the results
	private float scaleFactor = 1f;

	public virtual void Awake()
	{
		// the canvas scales with the screen on large phones, as iPhoneOrientationManager sets it
		if(Mathf.Min(Screen.width, Screen.height) >= 1080)
		{
			scaleFactor = (Mathf.Max(Screen.width, Screen.height) / 1136f + Mathf.Min(Screen.width, Screen.height) / 640f) / 2f;
			if (scaleFactor == 0)
				scaleFactor = 1;
		}
	}

	public virtual void UpdateSize()
	{
		RectTransform rt = transform as RectTransform;
		float width = Screen.width / scaleFactor;
		float height = Screen.height / scaleFactor;
		if(Screen.width > Screen.height)
		{
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width - barSize);
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height - searchFieldHeight);
		}
		else
		{
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height - barSize - searchFieldHeight);
		}
	}
}
