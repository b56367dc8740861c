using UnityEngine;
using UnityEngine.UI;

// What the phone's store pages share: one text holds all the product's feature lines, and the text sizes follow
// the screen.
public static class iPhoneInAppPurchaseSection
{
	public static void Init(IAPDataObject data, Text content0)
	{
		content0.text = string.Join("\n", data.featuresText);
	}

	// textDelta: the space between the description and the features under it (both placed from the same anchors)
	public static void UpdateSize(int titleSize, int descSize, int textDelta, int textSize, Text titleText, Text description, Text content0)
	{
		titleText.fontSize = titleSize;
		description.fontSize = descSize;
		content0.fontSize = textSize;
		RectTransform desc = description.rectTransform, features = content0.rectTransform;
		features.anchoredPosition = new Vector2(features.anchoredPosition.x, desc.anchoredPosition.y + desc.rect.yMin - textDelta - features.rect.yMax);
	}
}
