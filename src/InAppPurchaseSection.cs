using System;
using UnityEngine;

[System.Serializable]
public class InAppPurchaseSection : InAppPurchaseSectionBase
{
    public UnityEngine.UI.Text titleText;
    public UnityEngine.UI.Text[] content;

    public override void SetContents(IAPDataObject data)
    {
        titleText.text = data.title;

        SetText(data);
    }
    /// <summary>
    /// Based on number of text slots available, fill the contents with the necessary string
    /// </summary>
    /// <param name="data"></param>
    protected override void SetText(IAPDataObject data)
    {
        // Slots beyond the feature count are blanked so text from a previous item never lingers;
        // features beyond the available slots are dropped.
        for (int i = 0; i < content.Length; i++)
        {
            if (i < data.featuresText.Length)
                content[i].text = data.featuresText[i];
            else
                content[i].text = string.Empty;
        }
    }
}
