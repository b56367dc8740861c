using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Xml;

// Loads what the app needs at start: the language, the UI texts (uiTextHash), then the rest of the data.
[System.Serializable]
public class SystemLoader : MonoBehaviour
{
	public string currentLanguage = "en";
	public Hashtable uiTextHash = new Hashtable();
	public Hashtable transparentHash = new Hashtable();
	public UnityEvent uiReadyEvent = new UnityEvent();

	public bool startedInitialLoad;
	public bool startLoad;
	public bool finishedLoading;

	public virtual IEnumerator Start() {
		startedInitialLoad = true;
		startLoad = true;
		readUIText();
		uiReadyEvent.Invoke();
		yield return null;
		// the search gets every structure of the model XMLFunctions.Start has read, then builds its index
		GetComponent<ReferenceManager>().xmlFunctions().addSearchEntries(GameObject.Find("component").transform);
		GetComponent<ReferenceManager>().searchFunctions().initialize();
		// the app opens on the current (default) view
		GetComponent<ReferenceManager>().quickviewLoader().reloadCurrentView();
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
}
