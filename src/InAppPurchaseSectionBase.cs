using UnityEngine;

// A page of the store (IAPManager.sections): shows the store data of a product (entry GetID() of IAPManager's list
// `type`); a page holding several products switches between them as subsections. showBuyRestore: the page sells,
// so IAPManager shows the restore button and keeps the page's purchase state up to date (UpdateStrings).
[System.Serializable]
public class InAppPurchaseSectionBase : MonoBehaviour
{
	public int type;
	public int id;
	public bool showBuyRestore;

	protected int currentSubsection;

	// a page of one product has no subsection waiting beside the shown one
	protected virtual int inactiveSubsection { get { return -1; } }

	public virtual void Init()
	{
		currentSubsection = 0;
	}

	public virtual int GetID()
	{
		return id;
	}

	public virtual int GetTotalSubsections()
	{
		return 1;
	}

	public virtual int GetCurrentSubsection()
	{
		return currentSubsection;
	}

	public virtual void SetCurrentSubsection(int i)
	{
		currentSubsection = i;
	}

	public virtual void SetContents(IAPDataObject data)
	{
		SetText(data);
	}

	// the page's texts from the data (a page without texts has none to fill)
	protected virtual void SetText(IAPDataObject data)
	{
	}

	// shows the data on the page
	public virtual void Load(IAPDataObject data)
	{
		SetContents(data);
	}

	// lets go of what Load took (a plain page holds nothing)
	public virtual void Unload()
	{
	}

	// shows another product of the page, coming in from the given side (-1 = from the right)
	public virtual void LoadToSubsection(IAPDataObject data, int direction)
	{
		Unload();
		Load(data);
	}

	// lets go of the subsection that was slid out (a plain page has none)
	public virtual void UnloadToSubsection()
	{
	}

	// the product's purchase state (a page without a buy button shows none)
	public virtual void UpdateStrings(string purchaseID, PurchaseStatus purchasingStatus, float downloadProgress, bool purchasedFlag, ReferenceManager refMan)
	{
	}

	// plays the page's sample movie (a page without one plays nothing)
	public virtual void PlayMovie()
	{
	}

	// lays the page out for the orientation (a plain page keeps one layout)
	public virtual void Rebuild(bool isLandscape)
	{
	}

	// text sizes for the screen (a plain page has no texts of its own)
	public virtual void UpdateSize(int titleSize, int descSize, int textDelta, int textSize)
	{
	}
}
