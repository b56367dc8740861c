using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

// The tablet's tab of systems (uGUI): a toggle per system of the body, on while something of that system shows.
// The tab opens the panel of toggles; the whole tab hides while a full-screen tool (favorites, drawing, notes) is open.
[System.Serializable]
public class SystemsTabManager : MonoBehaviour
{
	public GameObject systemsTab; // the tab the panel opens from
	public GameObject systemsPanel; // the panel of the systems' toggles, showing while the tab is open
	public List<Toggle> systemToggles; // one per system, in the order of getSystemNames()

	// the body's systems ("Skeletal System~001245", ...), in the order of the toggles
	public virtual string[] getSystemNames() {
		List<string> names = new List<string>();
		foreach (Transform system in GameObject.Find("component").transform) names.Add(system.name);
		return names.ToArray();
	}

	public virtual void enableTabForSystem(int index, bool on) {
		systemToggles[index].setState(on);
	}

	public virtual void enableTabsForAllSystems(bool on) {
		foreach (Toggle toggle in systemToggles) toggle.setState(on);
	}

	// a system's toggle tapped: the whole system shows, or hides while something of it shows (through the visibility
	// functions, as guiMenu's Systems pop-up does); the state recorded in the history sets the toggles anew
	public virtual void toggleSystem(int index) {
		ReferenceManager refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		string id = refMan.utilityFunctions().getID(getSystemNames()[index]);
		if (systemToggles[index].getState())
			refMan.visibilityFunctions().hideObjectByID(id);
		else
			refMan.visibilityFunctions().showObjectByID(id);
		refMan.historyManager().recordState();
	}

	// the tab tapped: the panel of toggles opens, or closes
	public virtual void toggleTab() {
		systemsPanel.SetActive(!systemsPanel.activeSelf);
	}

	public virtual void hideTab(bool hide) {
		gameObject.SetActive(!hide);
	}

	public virtual GameObject getSystemsTabObject() {
		return systemsTab;
	}

	public virtual bool isOpen() {
		return systemsPanel.activeSelf;
	}
}
