using UnityEngine;
using UnityEngine.UI;

// A store page that sells an add-on of the atlas (IAPManager's list 0): its title, description and features, and
// the buy button.
[System.Serializable]
public class UnlockInAppPurchaseSection : InAppPurchaseSectionWithBuyBtn
{
	public Text description;

	public override void Load(IAPDataObject data)
	{
		base.Load(data);
		description.text = data.description;
	}

	// a page that follows the screen while shown starts and stops here
	public virtual void OnEnable()
	{
	}

	public virtual void OnDisable()
	{
	}
}
