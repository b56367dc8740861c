using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

// Loads what the app needs at start: the language, the UI texts (uiTextHash), then the rest of the data.
[System.Serializable]
public class SystemLoader : MonoBehaviour
{
	public string currentLanguage = "en";
	public Hashtable uiTextHash = new Hashtable();
	public Hashtable transparentHash = new Hashtable();
	public Hashtable structureNameHash = new Hashtable(); // structure id -> its name
	public Hashtable latinHash = new Hashtable(); // structure id -> its Latin name
	public Hashtable muscleIapExceptionHash = new Hashtable(); // ids of the muscles the muscle IAP view is not offered for
	public UnityEvent uiReadyEvent = new UnityEvent();

	public bool startedInitialLoad;
	public bool startLoad;
	public bool finishedLoading;
	// what the phone's menu shows while loading
	public string guiTextMessage = string.Empty;

	public virtual IEnumerator Start() {
		startedInitialLoad = true;
		startLoad = true;
		readUIText();
		guiTextMessage = uiTextHash["loading_message1"] as string;
		readStructureTexts();
		uiReadyEvent.Invoke();
		yield return null;
		// the search gets every structure of the model XMLFunctions.Start has read, then builds its index
		GetComponent<ReferenceManager>().xmlFunctions().addSearchEntries(GameObject.Find("component").transform);
		GetComponent<ReferenceManager>().searchFunctions().initialize();
		// the app opens on the current (default) view
		GetComponent<ReferenceManager>().quickviewLoader().reloadCurrentView();
		// which is the first state of the history
		GetComponent<ReferenceManager>().historyManager().recordState(GetComponent<ReferenceManager>().quickviewLoader().currQuickviewsTimeline);
		finishedLoading = true;
	}

	// the body's model is in the scene once its level is loaded
	public virtual bool isProperSceneLoaded() {
		return GameObject.Find("component") != null;
	}

	// waits until the body's level is in
	public virtual IEnumerator loadStreamLvl() {
		while (!isProperSceneLoaded()) yield return null;
	}

	public virtual string getCurrentLanguage() {
		return currentLanguage;
	}

	// text/<lang>/uiText: <text id="key">value</text> per entry
	private void readUIText() {
		TextAsset asset = Resources.Load("text/" + currentLanguage + "/uiText") as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		foreach (XmlElement element in doc.GetElementsByTagName("text"))
			uiTextHash[element.GetAttribute("id")] = element.InnerText;
	}

	// structures/structures.xml: each system, group and structure with its id, name and Latin name;
	// structures/muscleIapExceptions: <structure id="..."/> per muscle without a muscle IAP view
	private void readStructureTexts() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load("structures/structures") as TextAsset).text);
		foreach (XmlElement element in doc.SelectNodes("//*[@id and @name]")) {
			structureNameHash[element.GetAttribute("id")] = element.GetAttribute("name");
			latinHash[element.GetAttribute("id")] = element.GetAttribute("latin");
		}
		doc.LoadXml((Resources.Load("structures/muscleIapExceptions") as TextAsset).text);
		foreach (XmlElement element in doc.GetElementsByTagName("structure"))
			muscleIapExceptionHash[element.GetAttribute("id")] = true;
	}

	// definitions/<lang>/<id>: the structure's definition as plain text; empty when it has none
	public virtual string readDefinition(string id) {
		TextAsset asset = Resources.Load("definitions/" + currentLanguage + "/" + id) as TextAsset;
		if (asset == null)
			return string.Empty;
		string definition = asset.text;
		Resources.UnloadAsset(asset);
		return definition;
	}

	// nih/<lang>/<id>: the diseases of a structure, or of a whole system; null when it has none
	public virtual TextAsset getBaseNIH(string id) {
		return Resources.Load("nih/" + currentLanguage + "/" + id) as TextAsset;
	}

	public virtual List<NIHItem> readNIH(TextAsset asset, string id, bool unloadAsset) {
		return readNIH(asset, id, unloadAsset, false);
	}

	// the diseases of a getBaseNIH asset: <disease name="...">explanation</disease> each. In a system's asset
	// (fromSystem) a disease with ids="id id ..." is only the listed structures', one without is every structure's.
	public virtual List<NIHItem> readNIH(TextAsset asset, string id, bool unloadAsset, bool fromSystem) {
		if (asset == null)
			return null;
		List<NIHItem> items = new List<NIHItem>();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		foreach (XmlElement element in doc.GetElementsByTagName("disease")) {
			if (fromSystem && element.HasAttribute("ids") && System.Array.IndexOf(element.GetAttribute("ids").Split(' '), id) == -1)
				continue;
			items.Add(new NIHItem(element.GetAttribute("name"), element.InnerText.Trim()));
		}
		if (unloadAsset)
			Resources.UnloadAsset(asset);
		return items;
	}

	// the text as the current language shows it in a Text laid out with settings: English (the only language
	// shipped) breaks its lines at its spaces as the Text does, so it is shown as it is
	public virtual string ModifyLanguageEndings(string text, TextGenerationSettings settings) {
		return text;
	}

	// the bumped matcap models (and the landmark shader made for them) are used where Main_VB uses the matcap
	// shaders: on a tablet with a retina display
	public virtual bool useHighQualityModels() {
		return GetComponent<ReferenceManager>().guiMenu().getRetinaDisplay() && PlayerPrefs.GetInt("deviceType") == 1;
	}
}
