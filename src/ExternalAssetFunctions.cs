/*
 * Downloads, parses and keeps the content for several promotional screens: two grids (other apps
 * and store) built from remote XML, a freemium popup with a preview key, and spotlight and ad
 * images with their links. Each load method is a coroutine that fetches over HTTP with WWW and
 * writes public fields that GUI code reads. When a fetch fails, times out or returns a 404 page,
 * it uses bundled Resources, constant values or a saved PlayerPrefs value instead. Each area has
 * an unload method that nulls its fields before asking Unity to unload unused assets and running
 * the garbage collector. Only the store grid coordinates loading and unloading, through isLoading
 * and unloadAfterLoad.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;

[System.Serializable]
public class ExternalAssetFunctions : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake from the ReferenceManager component on the object named RefMan; the freemium
	/// and other-products loaders look it up again when it is still null.
	/// </summary>
	private ReferenceManager refMan;
	
	/// <summary>
	/// Other-apps grid cells, each array indexed [column, row] and sized colCount by rowCount:
	/// whether the cell is centered, its text and image, and the action string tied to it (a URL in
	/// the fallback data).
	/// </summary>
	public bool[,] otherAppsCenterArray;
	public GUIContent[,] otherAppsContentArray;
	public string[,] otherAppsActionArray;
	/// <summary>
	/// Holds textures downloaded for XML cells; the fallback path leaves it unassigned and takes
	/// its images from Resources.
	/// </summary>
	private Texture2D[,] otherAppsImageArray;
	public bool otherAppsShowInnerLines;
	public int otherAppsRowCount;
	public int otherAppsColCount;
	/// <summary>
	/// Grid height in pixels; the loader multiplies values up to 500 by the retina factor.
	/// </summary>
	public int otherAppsHeight;
    /// <summary>
    /// otherAppsLoading is true while loadOtherAppsAssets runs; otherAppsLoaded becomes true once
    /// it finishes, with either XML or fallback data.
    /// </summary>
    public bool otherAppsLoaded;
    public bool otherAppsLoading;
    /// <summary>
    /// Store grid with the same layout and [column, row] indexing as the other-apps grid, filled by
    /// loadStoreAssets.
    /// </summary>
    public bool[,] storeCenterArray;
	public GUIContent[,] storeContentArray;
	public string[,] storeActionArray;
	private Texture2D[,] storeImageArray;
	public bool storeShowInnerLines;
	public int storeRowCount;
	public int storeColCount;
	public int storeHeight;
    public bool storeLoaded;

    /// <summary>
    /// Two spotlight slots, A and B, each with a texture, link, description and title; only the
    /// tablet path downloads descriptions and titles.
    /// </summary>
    public Texture2D spotlightTextureA;
    public Texture2D spotlightTextureB;
    public string spotlightLinkA;
    public string spotlightLinkB;
    public string spotlightTextA;
    public string spotlightTextB;
    public string spotlightTitleA;
    public string spotlightTitleB;

    /// <summary>
    /// Set to true at the start of loadOtherProductsAssets, before any download finishes, and
    /// cleared by unloadOtherProductsAssets.
    /// </summary>
    public bool otherProductsLoaded;

    public bool freemiumStoreLoaded;
    public bool freemiumStoreLoading;

    public Texture2D adForAtlasTextureLandscape;
    public Texture2D adForAtlasTexturePortrait;
    public string adForAtlasLink;

    public Texture2D adForAtlasFreemiumTextureLandscape;
    public Texture2D adForAtlasFreemiumTexturePortrait;

    public Texture2D popupStoreForAtlasFreemiumTextureLandscape;
    public Texture2D popupStoreForAtlasFreemiumTexturePortrait;

    /// <summary>
    /// Key text from the server after trimming, or the value saved in PlayerPrefs under
    /// enableInteractivePreview when the fetch gives nothing usable.
    /// </summary>
    public string popupStoreForAtlasKey;

	/// <summary>
	/// True while loadStoreAssets runs; unloadStoreAssets checks it and defers unloading until the
	/// load ends.
	/// </summary>
	private bool isLoading;
	/// <summary>
	/// Both XML loaders assign this one field to a reader over the text they downloaded.
	/// </summary>
	private XmlTextReader textReader;
	/// <summary>
	/// Set by unloadStoreAssets during a store load; loadStoreAssets calls unloadStoreAssets again
	/// once it finishes.
	/// </summary>
	private bool unloadAfterLoad;

	/// <summary>
	/// Looks up the reference manager and clears the loaded and loading flags, so each area starts
	/// out unloaded.
	/// </summary>
	public void Awake () {
		refMan = (ReferenceManager) GameObject.Find ("RefMan").GetComponent("ReferenceManager");
		storeLoaded = false;
		otherAppsLoading = false;
        otherAppsLoaded = false;
        otherProductsLoaded = false;

        freemiumStoreLoaded = false;
        freemiumStoreLoading = false;
	}
	
	/// <summary>
	/// Drops the other-apps array references first, so that Resources.UnloadUnusedAssets can treat
	/// their textures as unused. It then collects garbage and clears both flags.
	/// </summary>
	public void unloadOtherAppsAssets() {
		otherAppsCenterArray = null;
		otherAppsContentArray = null;
        otherAppsActionArray = null;
		otherAppsImageArray = null;
		Resources.UnloadUnusedAssets();
        otherAppsLoaded = false;
        System.GC.Collect();
        otherAppsLoading = false;
	}
	
	/// <summary>
	/// Fills the other-apps grid. It waits at most three seconds for the XML, then walks its
	/// elements: an element with a height attribute sizes the grid, and an element with a row
	/// attribute fills one cell, downloading the cell image if one is named. Without usable XML it
	/// builds a fixed grid of 3 columns by 4 rows from Resources and constant URLs.
	/// </summary>
	public IEnumerator loadOtherAppsAssets() {
		Debug.Log ("loadOtherAppsAssets");
		otherAppsLoaded = false;
		otherAppsLoading = true;
		float startLoad = Time.time;
		// Deadline for the XML request: a load started at Time.time 10.0 stops waiting at 13.0,
		// even if the download has not finished.
		float maxTime = startLoad + 3.0f;
		bool timeExpired = false;
		string otherAppsXML = null;
		string showInnerLines = null;
		int rowCount;
		int colCount;
		int rowNumber;
		int colNumber;
		string displayText = null;
		string displayImage = null;
		string centerContent = null;
		string action = null;
		string folder = string.Empty;
		// Controls both the image attribute read from XML (hires or img) and the Resources folder
		// used by the fallback.
		if (refMan.guiMenu().getRetinaDisplay()) folder = "retina"; else folder = "standard";
		// The random integer added as a query string gives each request a different URL.
		WWW www = new WWW("http://www.content-host.example/android_store/atlas_store_v5.xml?"+Random.Range(5,9000));
       	while (!www.isDone && Time.time < maxTime) yield return null;
        // A download still running at the deadline counts as a timeout, and the fallback grid is
        // built.
        if (!www.isDone) timeExpired = true;
		if (timeExpired) {
			otherAppsXML = null;
			Debug.Log ("TIME EXPIRED!");
		} else {
        	// A transport error leaves the XML null.
        	if(www.error == null) otherAppsXML = www.text;
			// A body containing 404 page text is treated as no response, so the fallback grid is
			// built.
			if(otherAppsXML != null)	if(otherAppsXML.IndexOf("404 Not Found") != -1) otherAppsXML = null;
		}
		if (otherAppsXML != null) {
			textReader = new XmlTextReader(new StringReader(otherAppsXML));
			// Reads the document forward once; only element nodes are handled, and other nodes are
			// skipped unless the cell read below consumes them.
			while (textReader.Read()) {
				if (textReader.NodeType == XmlNodeType.Element) {
					// The grid header reallocates all four arrays, so it has to come before the
					// cell elements it sizes.
					if (textReader.GetAttribute("height") != null) {
						otherAppsHeight = int.Parse(textReader.GetAttribute("height"));
						// Heights up to 500 are multiplied by the retina factor and larger ones
						// are used as given: with a factor of 2, 400 becomes 800 while 600 stays
						// 600.
						if (otherAppsHeight <= (500)) otherAppsHeight = otherAppsHeight * refMan.guiMenu().getRetinaFactor();
						showInnerLines = textReader.GetAttribute("showInnerLines");
						rowCount = int.Parse(textReader.GetAttribute("rowCount"));
						colCount = int.Parse(textReader.GetAttribute("colCount"));
						// The first array dimension is the column, so colCount comes first.
						otherAppsCenterArray = new bool[colCount,rowCount];
						otherAppsContentArray = new GUIContent[colCount,rowCount];
						otherAppsActionArray = new string[colCount,rowCount];	
						otherAppsImageArray = new Texture2D[colCount,rowCount];
						// Only the exact string true turns inner lines on; an absent or different
						// value turns them off.
						if (showInnerLines == "true") {
							otherAppsShowInnerLines = true;
						} else {
							otherAppsShowInnerLines = false;
						}
						otherAppsRowCount = rowCount;
						otherAppsColCount = colCount;
					}
					// A cell element: row and col give its position within the header's counts.
					if (textReader.GetAttribute("row") != null) {
						rowNumber = int.Parse(textReader.GetAttribute("row"));
						colNumber = int.Parse(textReader.GetAttribute("col"));
						displayText = textReader.GetAttribute("text");
						// Turns literal backslash-n pairs in the attribute into real line breaks,
						// so Line1\nLine2 shows on two lines.
						displayText = displayText.Replace("\\n","\n");
						if (folder == "retina") displayImage = textReader.GetAttribute("hires"); else displayImage = textReader.GetAttribute("img");
						centerContent = textReader.GetAttribute("center");
						// Moves the reader to the next node and takes its value as the action, so
						// the action is expected as the element's text content; if no node
						// follows, action keeps the previous cell's value.
						if (textReader.Read()) action = textReader.Value;
						if (centerContent == "true") {
							otherAppsCenterArray[colNumber,rowNumber] = true;
						} else {
							otherAppsCenterArray[colNumber,rowNumber] = false;
						}
						// A null or empty image name gives a text-only cell; otherwise the image
						// is downloaded from that URL, and the coroutine waits for it before
						// building the cell.
						if (displayImage == null || displayImage == string.Empty) {
							otherAppsContentArray[colNumber,rowNumber] = new GUIContent(displayText);
						} else {
							WWW wwwImage = new WWW(displayImage);
							while (!wwwImage.isDone) {
								yield return wwwImage;
								otherAppsImageArray[colNumber,rowNumber] = wwwImage.texture;
							}
							otherAppsContentArray[colNumber,rowNumber] = new GUIContent(displayText,otherAppsImageArray[colNumber,rowNumber]);
						}
						otherAppsActionArray[colNumber,rowNumber] = action;
					}
				} else {
				}
			}
		} else {
			// Fallback grid of 3 columns by 4 rows; like small XML heights, its height of 500 is
			// scaled by the retina factor.
			otherAppsShowInnerLines = false;
			otherAppsRowCount = 4;
			otherAppsColCount = 3;
			otherAppsHeight = 500 * refMan.guiMenu().getRetinaFactor();
			otherAppsCenterArray = new bool[otherAppsColCount,otherAppsRowCount];
			otherAppsContentArray = new GUIContent[otherAppsColCount,otherAppsRowCount];
			otherAppsActionArray = new string[otherAppsColCount,otherAppsRowCount];
			// Column 0 is not centered; columns 1 and 2 are centered except cell [1,0].
			otherAppsCenterArray[0,0] = false;
			otherAppsCenterArray[0,1] = false;
			otherAppsCenterArray[0,2] = false;
			otherAppsCenterArray[0,3] = false;
			otherAppsCenterArray[1,0] = false;
			otherAppsCenterArray[1,1] = true;
			otherAppsCenterArray[1,2] = true;
			otherAppsCenterArray[1,3] = true;
			otherAppsCenterArray[2,0] = true;
			otherAppsCenterArray[2,1] = true;
			otherAppsCenterArray[2,2] = true;
			otherAppsCenterArray[2,3] = true;				
			// Column 0 pairs product names with bundled images from the retina or standard folder.
			otherAppsContentArray[0,0] = new GUIContent("Muscle Premium",(Texture) Resources.Load("store/"+folder+"/muscular"));
			otherAppsContentArray[0,1] = new GUIContent("Anatomy & Physiology",(Texture) Resources.Load("store/"+folder+"/a_and_p"));
			otherAppsContentArray[0,2] = new GUIContent("Human Anatomy Atlas",(Texture) Resources.Load("store/"+folder+"/atlas_free"));
			otherAppsContentArray[0,3] = new GUIContent("Skeleton Premium",(Texture) Resources.Load("store/"+folder+"/skeletal"));
			// Column 1 shows the same badge image in rows 0 and 1 and empty content in rows 2 and
			// 3, whose actions are empty strings.
			otherAppsContentArray[1,0] = new GUIContent((Texture) Resources.Load("textures/google_play_"+(refMan.guiMenu().getRetinaDisplay() ? "retina" : "standard")));
			otherAppsContentArray[1,1] = new GUIContent((Texture) Resources.Load("textures/google_play_"+(refMan.guiMenu().getRetinaDisplay() ? "retina" : "standard")));
			otherAppsContentArray[1,2] = new GUIContent();
			otherAppsContentArray[1,3] = new GUIContent();					
			// Column 2 repeats one image in every row, the hd or sd variant by display type; its
			// actions repeat column 0's URLs row for row.
			otherAppsContentArray[2,0] = new GUIContent((Texture) Resources.Load("otherApps/learnmore_"+(refMan.guiMenu().getRetinaDisplay() ? "hd" : "sd")));
			otherAppsContentArray[2,1] = new GUIContent((Texture) Resources.Load("otherApps/learnmore_"+(refMan.guiMenu().getRetinaDisplay() ? "hd" : "sd")));
			otherAppsContentArray[2,2] = new GUIContent((Texture) Resources.Load("otherApps/learnmore_"+(refMan.guiMenu().getRetinaDisplay() ? "hd" : "sd")));
			otherAppsContentArray[2,3] = new GUIContent((Texture) Resources.Load("otherApps/learnmore_"+(refMan.guiMenu().getRetinaDisplay() ? "hd" : "sd")));			
			otherAppsActionArray[0,0] = "http://www.product-site.example/muscle_android_overview/";
			otherAppsActionArray[0,1] = "http://www.product-site.example/ap/android/";
			otherAppsActionArray[0,2] = "http://www.product-site.example/atlas_android_overview/";
			otherAppsActionArray[0,3] = "http://www.product-site.example/skeletal_download_overview/";
			otherAppsActionArray[1,0] = "https://play.google.com/store/apps/details?id=com.productvendor.muscle";
			otherAppsActionArray[1,1] = "https://play.google.com/store/apps/details?id=com.productvendor.anatomy_and_physiology";
			otherAppsActionArray[1,2] = string.Empty;		
			otherAppsActionArray[1,3] = string.Empty;						
			otherAppsActionArray[2,0] = "http://www.product-site.example/muscle_android_overview/";
			otherAppsActionArray[2,1] = "http://www.product-site.example/ap/android/";
			otherAppsActionArray[2,2] = "http://www.product-site.example/atlas_android_overview/";
			otherAppsActionArray[2,3] = "http://www.product-site.example/skeletal_download_overview/";
		}
		// Releases the XML string and marks the grid ready for GUI code polling otherAppsLoaded.
		otherAppsXML = null;
        otherAppsLoaded = true;
        otherAppsLoading = false;
		yield break;
	}
	
	/// <summary>
	/// Unloads store data, or defers the unload while loadStoreAssets runs by setting
	/// unloadAfterLoad, so the load calls back here after it finishes. Clearing unloadAfterLoad
	/// first discards any earlier deferred request.
	/// </summary>
	public void unloadStoreAssets () {
		unloadAfterLoad = false;
		if (isLoading) {
			unloadAfterLoad = true;
		} else {
            storeLoaded = false;
			storeCenterArray = null;
			storeContentArray = null;
            storeActionArray = null;
			storeImageArray = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}

	/// <summary>
	/// Fills the store grid the same way as loadOtherAppsAssets, but waits for the XML with no
	/// deadline and uses the XML height without scaling. isLoading stays true for the whole run,
	/// and an unload requested in the meantime runs at the end.
	/// </summary>
	public IEnumerator loadStoreAssets() { 
		Debug.Log ("loadStoreAssets");
		isLoading = true;
        storeLoaded = false;
		string storeXML = null;
		string showInnerLines = null;
		int rowCount;
		int colCount;
		int rowNumber;
		int colNumber;
		string displayText = null;
		string displayImage = null;
		string centerContent = null;
		string action = null;
		string folder = string.Empty;
		if (refMan.guiMenu().getRetinaDisplay()) folder = "retina"; else folder = "standard";
		WWW www = new WWW("http://www.content-host.example/android_store/atlas_universal_store_v5.xml?"+Random.Range(5,9000));
		while (!www.isDone) yield return www;
		// A transport error gives null, which leads to the fallback grid.
		if (www.error == null) storeXML = www.text; else storeXML = null;
		if(storeXML != null)	if(storeXML.IndexOf("404 Not Found") != -1) storeXML = null;
		if (storeXML != null) {
			Debug.Log ("Tamtam 1");
			textReader = new XmlTextReader(new StringReader(storeXML));
			while (textReader.Read()) {
				if (textReader.NodeType == XmlNodeType.Element) {
					if (textReader.GetAttribute("height") != null) {
						// The height is used as given here, unlike in the other-apps grid.
						storeHeight = int.Parse(textReader.GetAttribute("height"));
						showInnerLines = textReader.GetAttribute("showInnerLines");
						rowCount = int.Parse(textReader.GetAttribute("rowCount"));
						colCount = int.Parse(textReader.GetAttribute("colCount"));
						storeCenterArray = new bool[colCount,rowCount];
						storeContentArray = new GUIContent[colCount,rowCount];
						storeActionArray = new string[colCount,rowCount];
						storeImageArray = new Texture2D[colCount,rowCount];
						if (showInnerLines == "true") {
							storeShowInnerLines = true;
						} else {
							storeShowInnerLines = false;
						}
						storeRowCount = rowCount;
						storeColCount = colCount;
					}
					// Cell handling matches the other-apps loader: position from row and col, text
					// with backslash-n turned into newlines, image from hires or img, and action
					// from the following text node.
					if (textReader.GetAttribute("row") != null) {
						rowNumber = int.Parse(textReader.GetAttribute("row"));
						colNumber = int.Parse(textReader.GetAttribute("col"));
						displayText = textReader.GetAttribute("text");
						displayText = displayText.Replace("\\n","\n");
						if (folder == "retina") displayImage = textReader.GetAttribute("hires"); else displayImage = textReader.GetAttribute("img");
						centerContent = textReader.GetAttribute("center");
						if (textReader.Read()) action = textReader.Value;
						if (centerContent == "true") {
							storeCenterArray[colNumber,rowNumber] = true;
						} else {
							storeCenterArray[colNumber,rowNumber] = false;
						}
						if (displayImage == null || displayImage == string.Empty) {
							storeContentArray[colNumber,rowNumber] = new GUIContent(displayText);
						} else {
							Debug.Log("Tamtam: "+displayImage);
							WWW wwwImage = new WWW(displayImage);
							while (!wwwImage.isDone) {
								yield return wwwImage;
								storeImageArray[colNumber,rowNumber] = wwwImage.texture;
							}
							storeContentArray[colNumber,rowNumber] = new GUIContent(displayText,storeImageArray[colNumber,rowNumber]);
						}
						storeActionArray[colNumber,rowNumber] = action;
					}
				} else {
				}
			}
		} else {
			// Fallback store grid of 5 columns by 2 rows with an unscaled height of 500. Column 0
			// holds centered row labels, columns 1 and 2 are uncentered product cells, and columns
			// 3 and 4 are centered; cells [3,0] and [4,0] are blank with empty actions.
			storeShowInnerLines = false;
			storeRowCount = 2;
			storeColCount = 5;
			storeHeight = 500;
			storeCenterArray = new bool[storeColCount,storeRowCount];
			storeContentArray = new GUIContent[storeColCount,storeRowCount];
			storeActionArray = new string[storeColCount,storeRowCount];
			storeCenterArray[0,0] = true;
			storeCenterArray[0,1] = true;
			storeCenterArray[1,0] = false;
			storeCenterArray[1,1] = false;
			storeCenterArray[2,0] = false;
			storeCenterArray[2,1] = false;
			storeCenterArray[3,0] = true;
			storeCenterArray[3,1] = true;		
			storeCenterArray[4,0] = true;
			storeCenterArray[4,1] = true;						
			storeContentArray[0,0] = new GUIContent("Android");
			storeContentArray[0,1] = new GUIContent("PC/Mac");
			storeContentArray[1,0] = new GUIContent("Muscle\nPremium",(Texture) Resources.Load("store/"+folder+"/muscular"));
			storeContentArray[1,1] = new GUIContent("Human\nAnatomy\nAtlas",(Texture) Resources.Load("store/"+folder+"/atlas_free"));
			storeContentArray[2,0] = new GUIContent("Anatomy & Physiology",(Texture) Resources.Load("store/"+folder+"/a_and_p"));
			storeContentArray[2,1] = new GUIContent("Muscle\nPremium",(Texture) Resources.Load("store/"+folder+"/muscular"));
			// Empty text and tooltip give a blank cell.
			storeContentArray[3,0] = new GUIContent(string.Empty, string.Empty);
			storeContentArray[3,1] = new GUIContent("Anatomy & Physiology",(Texture) Resources.Load("store/"+folder+"/a_and_p"));
			storeContentArray[4,0] = new GUIContent(string.Empty, string.Empty);
			storeContentArray[4,1] = new GUIContent("Skeleton\nPremium",(Texture) Resources.Load("store/"+folder+"/skeletal"));			
			storeActionArray[0,0] = "http://www.product-site.example/products";				
			storeActionArray[0,1] = "http://www.product-site.example/products";
			storeActionArray[1,0] = "https://play.google.com/store/apps/details?id=com.productvendor.muscle";
			storeActionArray[1,1] = "http://www.product-site.example/download_overview/";
			storeActionArray[2,0] = "https://play.google.com/store/apps/details?id=com.productvendor.anatomy_and_physiology";
			storeActionArray[2,1] = "http://www.product-site.example/muscular_download_overview/";
			storeActionArray[3,0] = string.Empty;
			storeActionArray[3,1] = "http://www.product-site.example/ap/download/";
			storeActionArray[4,0] = string.Empty;
			storeActionArray[4,1] = "http://www.product-site.example/skeletal_download_overview/";
		}
		// Marks the store ready before clearing isLoading, then runs any unload requested during
		// the load; in that case storeLoaded ends up false again.
		storeXML = null;
        storeLoaded = true;
		isLoading = false;
		if (unloadAfterLoad) unloadStoreAssets();
		yield break;
	}
	
    /// <summary>
    /// Clears both freemium flags and the popup textures, then frees unused assets;
    /// popupStoreForAtlasKey is left as it is.
    /// </summary>
    public void unloadFreemiumStoreAssets() {
        freemiumStoreLoaded = false;
        freemiumStoreLoading = false;
        popupStoreForAtlasFreemiumTextureLandscape = null;
        popupStoreForAtlasFreemiumTexturePortrait = null; 
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// For freemium builds, fetches the preview key with a three-second deadline, using the value
    /// saved in PlayerPrefs when the fetch fails, then loads popup textures from Resources by
    /// device type and resolution. For other builds it only sets the flags.
    /// </summary>
    public IEnumerator loadFreemiumStoreAssets()
    {
        Debug.Log("loadFreemiumStoreAssets");

        freemiumStoreLoading = true;
        float startLoad = Time.time;
        float maxTime = startLoad + 3.0f;
        bool timeExpired = false;

        string resolution_folder = string.Empty;
        string store_folder = string.Empty;

        if (refMan == null) refMan = (ReferenceManager)GameObject.Find("RefMan").GetComponent("ReferenceManager");

        // The key always comes from the android_store folder.
        store_folder = "android_store";

        if(refMan.guiMenu().getRetinaDisplay()) resolution_folder = "retina"; else resolution_folder = "standard";

        if (refMan.guiMenu().getFreemium() == true) {
            WWW wwwpopupStoreForAtlasKey = new WWW("http://www.content-host.example/"+store_folder+"/sp/previewKey.txt?"+Random.Range(5,9000));
            while (!wwwpopupStoreForAtlasKey.isDone && Time.time < maxTime) yield return wwwpopupStoreForAtlasKey;
            // Reaching the deadline counts as a timeout, and the saved key is used.
            if (Time.time >= maxTime) timeExpired = true;
            if (timeExpired) popupStoreForAtlasKey = null;
            else {
                if (wwwpopupStoreForAtlasKey.error == null) popupStoreForAtlasKey = wwwpopupStoreForAtlasKey.text; else popupStoreForAtlasKey = null;
            }
            // A 404 page or a failed fetch reads the key saved under enableInteractivePreview,
            // which is an empty string if none was ever saved. A good response is trimmed and
            // saved there, so later failures reuse the last fetched key.
            if (popupStoreForAtlasKey != null) { if (popupStoreForAtlasKey.IndexOf("404 Not Found") != -1) popupStoreForAtlasKey = PlayerPrefs.GetString("enableInteractivePreview"); else {
                popupStoreForAtlasKey = popupStoreForAtlasKey.Trim();
                PlayerPrefs.SetString("enableInteractivePreview",popupStoreForAtlasKey);
            }} else popupStoreForAtlasKey = PlayerPrefs.GetString("enableInteractivePreview");
        }


        if (refMan.guiMenu().getFreemium() == true) {
            // deviceType 0 selects the phone popups, hd or sd by display; any other value selects
            // the tablet popups from the retina or standard folder.
            if (PlayerPrefs.GetInt("deviceType") == 0){if (refMan.guiMenu().getRetinaDisplay()){
                popupStoreForAtlasFreemiumTextureLandscape = (Texture2D)Resources.Load("freemium/iphone/popup_storeforiphone_en_hd_land");
                popupStoreForAtlasFreemiumTexturePortrait = (Texture2D)Resources.Load("freemium/iphone/popup_storeforiphone_en_hd_port");
            } else {
                popupStoreForAtlasFreemiumTextureLandscape = (Texture2D)Resources.Load("freemium/iphone/popup_storeforiphone_en_sd_land");
                popupStoreForAtlasFreemiumTexturePortrait = (Texture2D)Resources.Load("freemium/iphone/popup_storeforiphone_en_sd_port");
            }} else {
                popupStoreForAtlasFreemiumTextureLandscape = (Texture2D)Resources.Load("freemium/ipad/"+resolution_folder+"/popup_storeforipad_en_land");
                popupStoreForAtlasFreemiumTexturePortrait = (Texture2D)Resources.Load("freemium/ipad/"+resolution_folder+"/popup_storeforipad_en_port");
            }
        }
        // Set even when no key or texture was obtained, so the flag only means the attempt
        // finished.
        freemiumStoreLoaded = true;
        freemiumStoreLoading = false;
    }

    /// <summary>
    /// Drops the spotlight textures and links and all ad textures and the ad link before unloading
    /// unused assets; spotlight texts and titles are kept.
    /// </summary>
    public void unloadOtherProductsAssets()
    {
        otherProductsLoaded = false;
        spotlightTextureA = null;
        spotlightTextureB = null;
        spotlightLinkA = null;
        spotlightLinkB = null;
        adForAtlasTextureLandscape = null;
        adForAtlasTexturePortrait = null;
        adForAtlasLink = null;
        adForAtlasFreemiumTextureLandscape = null;
        adForAtlasFreemiumTexturePortrait = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Downloads spotlight images and links, ad images and the ad link, and for tablets localized
    /// spotlight texts and titles, one request after another. If every required piece arrived, it
    /// keeps the downloaded values and stops. Otherwise it replaces them with bundled textures,
    /// constant links and localized UI text for the device's store.
    /// </summary>
    public IEnumerator loadOtherProductsAssets()
    {
        Debug.Log ("IN LOAD OTHER PRODUCTS!");

        // Set at the start, so the flag is already true while downloads are still in progress.
        otherProductsLoaded = true;

        string storeXML = null;
        string showInnerLines = null;
        int rowCount;
        int colCount;
        int rowNumber;
        int colNumber;
        string displayText = null;
        string displayImage = null;
        string centerContent = null;
        string action = null;

        string resolution_folder = string.Empty;
        string store_folder = string.Empty;

        if (refMan == null) refMan = (ReferenceManager)GameObject.Find("RefMan").GetComponent("ReferenceManager");

        // deviceType 1 selects the tablet folder; any other value selects the phone folder.
        if (PlayerPrefs.GetInt("deviceType") == 1) store_folder = "android_tablet_store"; else store_folder = "android_phone_store";

        // The phone folder always uses retina images; tablets follow the display.
        if(refMan.guiMenu().getRetinaDisplay() || store_folder == "android_phone_store") resolution_folder = "retina"; else resolution_folder = "standard";

        WWW wwwSpotlightTextureA = new WWW("http://www.content-host.example/"+store_folder+"/images/"+resolution_folder+"/spotlight_universal_a.png?"+Random.Range(5,9000));
        while (!wwwSpotlightTextureA.isDone) yield return wwwSpotlightTextureA;

        // Each request finishes before the next starts; a failed one leaves its field null, which
        // later sends the method to the fallback.
        if (wwwSpotlightTextureA.error == null) spotlightTextureA = wwwSpotlightTextureA.texture; else spotlightTextureA = null;

        WWW wwwSpotlightTextureB = new WWW("http://www.content-host.example/"+store_folder+"/images/"+resolution_folder+"/spotlight_universal_b.png?"+Random.Range(5,9000));
        while (!wwwSpotlightTextureB.isDone) yield return wwwSpotlightTextureB;

        if (wwwSpotlightTextureB.error == null) spotlightTextureB = wwwSpotlightTextureB.texture; else spotlightTextureB = null;

        WWW wwwSpotlightLinkA = new WWW("http://www.content-host.example/"+store_folder+"/links/spotlight_universal_a.txt?"+Random.Range(5,9000));
        while (!wwwSpotlightLinkA.isDone)  yield return wwwSpotlightLinkA;

        if (wwwSpotlightLinkA.error == null) spotlightLinkA = wwwSpotlightLinkA.text; else spotlightLinkA = null;

        WWW wwwSpotlightLinkB = new WWW("http://www.content-host.example/"+store_folder+"/links/spotlight_universal_b.txt?"+Random.Range(5,9000));
        while (!wwwSpotlightLinkB.isDone) yield return wwwSpotlightLinkB;

        if (wwwSpotlightLinkB.error == null) spotlightLinkB = wwwSpotlightLinkB.text; else spotlightLinkB = null;

        // A link that is 404 page text becomes null; otherwise surrounding whitespace, such as a
        // trailing newline, is trimmed.
        if (spotlightLinkA != null){
            if (spotlightLinkA.IndexOf("404 Not Found") != -1) spotlightLinkA = null; else spotlightLinkA = spotlightLinkA.Trim();
        }

        if (spotlightLinkB != null) {
            if (spotlightLinkB.IndexOf("404 Not Found") != -1) spotlightLinkB = null; else spotlightLinkB = spotlightLinkB.Trim();
        }

        WWW wwwadForAtlasTextureLandscape = new WWW("http://www.content-host.example/"+store_folder+"/images/"+resolution_folder+"/adForAtlasTextureLandscapeWithX.png?"+Random.Range(5,9000));
        while (!wwwadForAtlasTextureLandscape.isDone) yield return wwwadForAtlasTextureLandscape;

        if (wwwadForAtlasTextureLandscape.error == null) adForAtlasTextureLandscape = wwwadForAtlasTextureLandscape.texture; else adForAtlasTextureLandscape = null;

        WWW wwwadForAtlasTexturePortrait = new WWW("http://www.content-host.example/"+store_folder+"/images/"+resolution_folder+"/adForAtlasTexturePortraitWithX.png?"+Random.Range(5,9000));
        while (!wwwadForAtlasTexturePortrait.isDone) yield return wwwadForAtlasTexturePortrait;

        if (wwwadForAtlasTexturePortrait.error == null) adForAtlasTexturePortrait = wwwadForAtlasTexturePortrait.texture; else adForAtlasTexturePortrait = null;

        WWW wwwadForAtlasLink = new WWW("http://www.content-host.example/"+store_folder+"/links/adForAtlas.txt?"+Random.Range(5,9000));
        while (!wwwadForAtlasLink.isDone) yield return wwwadForAtlasLink;

        if (wwwadForAtlasLink.error == null) adForAtlasLink = wwwadForAtlasLink.text; else adForAtlasLink = null;

        if (adForAtlasLink != null) {
            if (adForAtlasLink.IndexOf("404 Not Found") != -1) adForAtlasLink = null; else adForAtlasLink = adForAtlasLink.Trim();
        }

        // Freemium ad images are fetched only for freemium builds that have not been purchased.
        if (refMan.guiMenu().getFreemium() == true && refMan.guiMenu().getPurchased() == false) {
            WWW wwwadForAtlasFreemiumTextureLandscape = new WWW("http://www.content-host.example/"+store_folder+"/images/"+resolution_folder+"/adForAtlasFreemiumTextureLandscapeWithX.png?"+Random.Range(5,9000));
            while (!wwwadForAtlasFreemiumTextureLandscape.isDone) yield return wwwadForAtlasFreemiumTextureLandscape;

            if (wwwadForAtlasFreemiumTextureLandscape.error == null) adForAtlasFreemiumTextureLandscape = wwwadForAtlasFreemiumTextureLandscape.texture; else adForAtlasFreemiumTextureLandscape = null;

            WWW wwwadForAtlasFreemiumTexturePortrait = new WWW("http://www.content-host.example/"+store_folder+"/images/"+resolution_folder+"/adForAtlasFreemiumTexturePortraitWithX.png?"+Random.Range(5,9000));
            while (!wwwadForAtlasFreemiumTexturePortrait.isDone) yield return wwwadForAtlasFreemiumTexturePortrait;

            if (wwwadForAtlasFreemiumTexturePortrait.error == null) adForAtlasFreemiumTexturePortrait = wwwadForAtlasFreemiumTexturePortrait.texture; else adForAtlasFreemiumTexturePortrait = null;
        }

		// Only the tablet store fetches description and title files, using the current language as
		// a folder name.
		if (store_folder == "android_tablet_store") {
            string lang = string.Empty;
            lang = refMan.systemLoader().currentLanguage;
            WWW wwwSpotlightTextA = new WWW("http://www.content-host.example/"+store_folder+"/descriptions/"+lang+"/spotlight_a_desc.txt?"+Random.Range(5,9000));
            while (!wwwSpotlightTextA.isDone) yield return wwwSpotlightTextA;

            if (wwwSpotlightTextA.error == null) spotlightTextA = wwwSpotlightTextA.text; else spotlightTextA = null;
            if (spotlightTextA != null) {
                // Turns bullet and apostrophe HTML entities and [br] markers into real characters
                // and line breaks, so [br]&bull; Item becomes a new line that starts with a
                // bullet.
                spotlightTextA = spotlightTextA.Replace("&bull;","•");
                spotlightTextA = spotlightTextA.Replace("&rsquo;","’");
                spotlightTextA = spotlightTextA.Replace("[br]","\n");
            }

            WWW wwwSpotlightTextB = new WWW("http://www.content-host.example/"+store_folder+"/descriptions/"+lang+"/spotlight_b_desc.txt?"+Random.Range(5,9000));
            while (!wwwSpotlightTextB.isDone) yield return wwwSpotlightTextB;

            if (wwwSpotlightTextB.error == null) spotlightTextB = wwwSpotlightTextB.text; else spotlightTextB = null;
            if (spotlightTextB != null) {
                spotlightTextB = spotlightTextB.Replace("&bull;","•");
                spotlightTextB = spotlightTextB.Replace("&rsquo;","’");
                spotlightTextB = spotlightTextB.Replace("[br]","\n");
            }

            WWW wwwSpotlightTitleA = new WWW("http://www.content-host.example/"+store_folder+"/titles/"+lang+"/spotlight_a_title.txt?"+Random.Range(5,9000));
            while (!wwwSpotlightTitleA.isDone) yield return wwwSpotlightTitleA;

            if (wwwSpotlightTitleA.error == null) spotlightTitleA = wwwSpotlightTitleA.text; else spotlightTitleA = null;

            WWW wwwSpotlightTitleB = new WWW("http://www.content-host.example/"+store_folder+"/titles/"+lang+"/spotlight_b_title.txt?"+Random.Range(5,9000));
            while (!wwwSpotlightTitleB.isDone) yield return wwwSpotlightTitleB;

            if (wwwSpotlightTitleB.error == null) spotlightTitleB = wwwSpotlightTitleB.text; else spotlightTitleB = null;

		}

        string scaleString = null;

        // The check requires both spotlight textures and links, both ad textures, the freemium ad
        // textures when they are needed, and the ad link; texts and titles are not checked. If it
        // passes, the method ends here; if anything is missing, the fallback below overwrites the
        // downloaded values.
        if (spotlightTextureA != null && spotlightTextureB != null && spotlightLinkA != null && spotlightLinkB != null && adForAtlasTextureLandscape != null && adForAtlasTexturePortrait != null) {
            if (refMan.guiMenu().getFreemium() != true || refMan.guiMenu().getPurchased() == true || (adForAtlasFreemiumTexturePortrait != null && adForAtlasFreemiumTextureLandscape != null)) {
                if (adForAtlasLink != null) {
                    if (store_folder == "android_tablet_store") {
                        // On a tablet with a missing description, both spotlights switch to
                        // bundled images, constant links and localized UI text, while the
                        // downloaded ad images and link are kept.
                        if (spotlightTextA == null || spotlightTextB == null) {
                            spotlightTextureA = (Texture2D)Resources.Load("store/"+resolution_folder+"/muscular"+scaleString);
                            spotlightTextureB = (Texture2D)Resources.Load("store/"+resolution_folder+"/skeletal"+scaleString);
                            spotlightLinkA = "http://itunes.com/apps/productvendor/3dmuscularpremiumanatomy";
                            spotlightLinkB = "http://www.product-site.example/skeletal_download_overview";
                            spotlightTextA = refMan.systemLoader().uiTextHash["spotlight_a_text"] as string;
                            spotlightTextB = refMan.systemLoader().uiTextHash["spotlight_b_text"] as string;
                            spotlightTitleA = refMan.systemLoader().uiTextHash["spotlight_a_title"] as string;
                            spotlightTitleB = refMan.systemLoader().uiTextHash["spotlight_b_title"] as string;
                        }
                    }
                    yield break;
                }
            }
        }

        // Phone fallback: bundled spotlight images, constant links, language-specific ad images,
        // and freemium ad images only for unpurchased freemium builds; spotlight texts and titles
        // are not set here.
        if (store_folder == "android_phone_store") {
            spotlightTextureA = (Texture2D)Resources.Load("store/"+resolution_folder+"/muscular_1"+scaleString);
            spotlightTextureB = (Texture2D)Resources.Load("store/"+resolution_folder+"/atlas"+scaleString);
            
            spotlightLinkA = "http://itunes.com/apps/productvendor/3dmuscularpremiumanatomy";
            spotlightLinkB = "http://www.product-site.example/skeletal_download_overview";
            
            adForAtlasTexturePortrait = (Texture2D)Resources.Load("home_iPhone/"+refMan.systemLoader().currentLanguage+"/adForAtlasTexturePortraitWithX");
            adForAtlasTextureLandscape = (Texture2D)Resources.Load("home_iPhone/"+refMan.systemLoader().currentLanguage+"/adForAtlasTextureLandscapeWithX");
            if (refMan.guiMenu().getFreemium() == true && refMan.guiMenu().getPurchased() == false) {
                adForAtlasFreemiumTexturePortrait = (Texture2D)Resources.Load("freemium/iphone/ad_atlas205freemiumthanks_en_hd");
                adForAtlasFreemiumTextureLandscape = (Texture2D)Resources.Load("freemium/iphone/ad_atlas205freemiumthanks_en_hd");
            }
            // In both fallbacks the ad link reuses spotlight B's link.
            adForAtlasLink = spotlightLinkB;
        } else {
            // Tablet fallback: the spotlights also take their texts and titles from localized UI
            // text, and the ad images come from the en folder for the display resolution.
            spotlightTextureA = (Texture2D)Resources.Load("store/"+resolution_folder+"/skeletal"+scaleString);
            spotlightTextureB = (Texture2D)Resources.Load("store/"+resolution_folder+"/muscular"+scaleString);
            spotlightLinkA = "http://www.product-site.example/skeletonpremium2";
            spotlightLinkB = "http://www.product-site.example/skeletal_download_overview";
            spotlightTextA = refMan.systemLoader().uiTextHash["spotlight_a_text"] as string;
            spotlightTextB = refMan.systemLoader().uiTextHash["spotlight_b_text"] as string;
            spotlightTitleA = refMan.systemLoader().uiTextHash["spotlight_a_title"] as string;
            spotlightTitleB = refMan.systemLoader().uiTextHash["spotlight_b_title"] as string;
            adForAtlasTextureLandscape = (Texture2D)Resources.Load("home/en/"+(!refMan.guiMenu().getRetinaDisplay() ? "standard" : "retina")+"/adForAtlasTextureLandscapeWithX");
            adForAtlasTexturePortrait = (Texture2D)Resources.Load("home/en/"+(!refMan.guiMenu().getRetinaDisplay() ? "standard" : "retina")+"/adForAtlasTexturePortraitWithX");
            if (refMan.guiMenu().getFreemium() == true && refMan.guiMenu().getPurchased() == false) {
                adForAtlasFreemiumTexturePortrait = (Texture2D)Resources.Load("freemium/ipad/"+(!refMan.guiMenu().getRetinaDisplay() ? "standard" : "retina")+"/ad_atlas205freemiumthanks_en_port");
                adForAtlasFreemiumTextureLandscape = (Texture2D)Resources.Load("freemium/ipad/"+(!refMan.guiMenu().getRetinaDisplay() ? "standard" : "retina")+"/ad_atlas205freemiumthanks_en_land");
            }
            adForAtlasLink = spotlightLinkB;
        }
    }
}
