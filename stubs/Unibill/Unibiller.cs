// Stand-in for the Unibill plugin (in-app purchases through the device's store; not rebuilt). Its products are the
// ones of the store data the app ships (in_app_store/en/iap_data: each <iap> with an `id`, its price a string in
// `price`). It answers unpaid, as a store where nothing was ever bought: GetPurchaseCount is 0, a purchase fails
// (onPurchaseFailed) and never completes, a restore finds nothing. Its events are raised at once, inside the call.
//
// TEST ONLY: MarkPurchasedForTest(id) is the one way to own a product; only a test's own call may use it (no start,
// setting, data file or other stand-in calls it). Reset() forgets the products, purchases and listeners: the host
// calls it when it starts the app anew, so that nothing carries over from one run to the next.
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public enum UnibillError
{
    UNIBILL_BILLER_NOT_INITIALISED,
    UNIBILL_ITEM_REQUEST_FAILED,
    UNIBILL_MISSING_PRODUCT,
    UNIBILL_NO_PRODUCTS_AVAILABLE,
    UNIBILL_PURCHASE_OF_NON_RETURNED_PRODUCT,
    UNIBILL_SDK_ERROR
}

// A product of the store: its id and its price as the store shows it.
public class PurchasableItem
{
    public string Id { get; private set; }
    public string localizedPriceString { get; private set; }

    public PurchasableItem(string id, string price)
    {
        Id = id;
        localizedPriceString = price;
    }
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseRefunded;
    public static event Action<bool> onTransactionsRestored;

    static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
    static readonly HashSet<string> purchased = new HashSet<string>();

    public static bool Initialised { get; private set; }

    public static UnibillError[] Errors { get; private set; } = new UnibillError[0];

    // Reads the products from the store data and reports the biller ready.
    public static void Initialise()
    {
        items.Clear();
        TextAsset data = Resources.Load("in_app_store/en/iap_data") as TextAsset;
        var doc = new XmlDocument();
        doc.LoadXml(data.text);
        foreach (XmlElement iap in doc.GetElementsByTagName("iap"))
            if (iap.HasAttribute("id")) items[iap.GetAttribute("id")] = new PurchasableItem(iap.GetAttribute("id"), iap.GetAttribute("price"));
        Initialised = true;
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    // The product with that id, or null when the store has none.
    public static PurchasableItem GetPurchasableItemById(string id)
    {
        PurchasableItem item;
        return items.TryGetValue(id, out item) ? item : null;
    }

    public static int GetPurchaseCount(string id)
    {
        return purchased.Contains(id) ? 1 : 0;
    }

    // The store turns the purchase down: it fails and does not complete (recorded, as the store's own message, for `screen`).
    public static void initiatePurchase(PurchasableItem item, string developerPayload)
    {
        Application.Requests.Add("purchase " + item.Id + " failed");
        if (onPurchaseFailed != null) onPurchaseFailed(item);
    }

    // The store has no earlier purchase to give back.
    public static void restoreTransactions()
    {
        if (onTransactionsRestored != null) onTransactionsRestored(true);
    }

    // TEST ONLY: the product is bought; once the biller is ready, the purchase completes as the store would report it.
    public static void MarkPurchasedForTest(string id)
    {
        purchased.Add(id);
        PurchasableItem item = GetPurchasableItemById(id);
        if (Initialised && item != null && onPurchaseComplete != null) onPurchaseComplete(item);
    }

    // A new start of the app: no products read, nothing bought, no listeners.
    public static void Reset()
    {
        items.Clear();
        purchased.Clear();
        Initialised = false;
        onBillerReady = null;
        onPurchaseCancelled = null;
        onPurchaseComplete = null;
        onPurchaseFailed = null;
        onPurchaseRefunded = null;
        onTransactionsRestored = null;
    }
}
