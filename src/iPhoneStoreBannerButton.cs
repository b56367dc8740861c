using UnityEngine;

// A button on a phone store banner: it covers the same part of the banner's art in either orientation (the art
// changes with it), as the part's corners given for portrait and for landscape (fractions of the banner).
[System.Serializable]
public class iPhoneStoreBannerButton : MonoBehaviour
{
	public Vector2 portraitAnchorMin, portraitAnchorMax;
	public Vector2 landscapeAnchorMin, landscapeAnchorMax;

	public virtual void UpdateSize(bool isLandscape)
	{
		RectTransform t = transform as RectTransform;
		t.anchorMin = isLandscape ? landscapeAnchorMin : portraitAnchorMin;
		t.anchorMax = isLandscape ? landscapeAnchorMax : portraitAnchorMax;
	}
}
