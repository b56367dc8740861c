using System;
using UnityEngine;

[System.Serializable]
public class LibraryCreationUIScreen : UIScreen
{
    public UnityEngine.UI.Text nameTextBox;

    public UnityEngine.UI.InputField inputField;

    protected override FavoritesManager libraryManager => FavoritesManager.Instance();

    public override void Awake()
    {
        base.Awake();
    }
    /// <summary>
    /// Sets text box as blank everytime page is opened.
    /// </summary>
    public override void OnEnable()
    {
        inputField.text = string.Empty;
    }
    /// <summary>
    /// Selects the text field for typing
    /// </summary>
    public override void Focus()
    {
        inputField.Select();
    }
    /// <summary>
    /// adds a solid color border to a given Texture2D
    /// </summary>
    /// <param name="tex">Target Texture2D</param>
    /// <param name="borderSize">border width</param>
    /// <param name="borderColor">border color</param>
    /// <returns>New Texture2D including the added border</returns>
    public override Texture2D AddBorder(Texture2D tex, int borderSize, Color borderColor)
    {
        // The texture grows by borderSize on every side, so a 100x50 source with border 4 becomes
        // 108x58; RGB24 discards alpha.
        Texture2D newTex = new Texture2D(tex.width + borderSize * 2, tex.height + borderSize * 2, TextureFormat.RGB24, false);

        for (var x = 0; x < newTex.width; x++)
        {
            for (var y = 0; y < newTex.height; y++)
            {
                // Pixels outside the inner region take borderColor; the rest copy the source
                // shifted by borderSize.
                if (x < borderSize || y < borderSize || x >= newTex.width - borderSize || y >= newTex.height - borderSize)
                    newTex.SetPixel(x, y, borderColor);
                else
                    newTex.SetPixel(x, y, tex.GetPixel(x - borderSize, y - borderSize));
            }
        }
        // SetPixel only edits the CPU copy; Apply uploads it for rendering.
        newTex.Apply();

        return (newTex);
    }
}
