/*
 * Fills one animation panel from purchase data, showing its description and first sprite, and
 * releases the sprite again on unload.
 */
using UnityEngine; 
using UnityEngine.UI;

[System.Serializable]
public class AnimationInAppPurchaseSubsection : InAppPurchaseSectionWithBuyBtn {
	public Image image;
	public Text description;
	
	protected bool hasResizedImage;
	
	public override void Load(IAPDataObject data){
		SetContents(data);
		description.text = data.description;
		image.sprite = Resources.LoadAll<Sprite>(data.GetSpriteFilename(null))[0];
		// Runs on first load only, lowering the height to the sprite's aspect when the rect is too
		// tall, e.g. width 200 and ratio 2 give height 100.
		if(!hasResizedImage){
			float imgWHRatio = image.sprite.rect.width / image.sprite.rect.height;
			if(image.rectTransform.rect.width / imgWHRatio < image.rectTransform.rect.height)
				image.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, image.rectTransform.rect.width / imgWHRatio);
			hasResizedImage = true;
		}
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public override void Unload(){
		image.sprite = null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
