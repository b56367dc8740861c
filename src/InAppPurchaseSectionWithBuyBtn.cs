using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// A store page that sells its product: a buy button, which buys through IAPManager, labelled with the purchase's
// state (the price or "Buy", "Purchasing...", "Downloading n%", "Download", "Purchased").
[System.Serializable]
public class InAppPurchaseSectionWithBuyBtn : InAppPurchaseSection
{
	public Button buyBtn;
	public Text buyText;

	public override void Init()
	{
		base.Init();
		buyBtn.onClick.AddListener(IAPManager.instance.Purchase);
	}

	// downloadProgress: 0..1 while a bought pack downloads
	public override void UpdateStrings(string purchaseID, PurchaseStatus purchasingStatus, float downloadProgress, bool purchasedFlag, ReferenceManager refMan)
	{
		Hashtable uiText = refMan.systemLoader().uiTextHash;
		buyBtn.interactable = false;
		if (purchasingStatus == PurchaseStatus.DOWNLOADING)
			buyText.text = uiText["downloading"] as string + " " + Mathf.RoundToInt(downloadProgress * 100) + "%";
		else if (purchasingStatus == PurchaseStatus.WAITING_TO_DOWNLOAD)
		{
			buyText.text = uiText["download"] as string;
			buyBtn.interactable = true;
		}
		else if (purchasedFlag)
			buyText.text = uiText["purchased"] as string;
		else if (purchasingStatus != PurchaseStatus.NOT_PURCHASING)
			buyText.text = uiText["purchasing"] as string;
		else
		{
			buyText.text = PlayerPrefs.GetString("_currencyString" + purchaseID, uiText["buy"] as string);
			buyBtn.interactable = true;
		}
	}
}
