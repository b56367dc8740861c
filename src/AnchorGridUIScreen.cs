/*
 * Places each element at the centre of its cell in an x-by-y grid by pinning both anchors to that
 * point.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnchorGridUIScreen : UIScreen
{
	public int gridLarge, gridSmall;

	protected override void RepositionElement(RectTransform currRect, int x, int y, int i)
	{
		// Example: x=3, y=2, i=4 gives column 1, row 1, so the anchor is (3/6, 1-3/4) = (0.5,
		// 0.25).
		currRect.anchorMin = new Vector2(((float)(i % x * 2 + 1))/((float)(x * 2)), 1.0f - ((float)(i / x * 2 + 1)/((float)(y * 2))) );
		currRect.anchorMax = currRect.anchorMin;
		currRect.anchoredPosition = Vector2.zero;
	}
}
