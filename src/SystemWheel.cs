using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

// The phone's wheel of systems (uGUI): a button per system of the body, on while something of that system shows.
// The wheel opens from its tab and can be locked open; it hides while the content box needs the room (a
// definition, the diseases, a pack's views).
[System.Serializable]
public class SystemWheel : MonoBehaviour
{
	public GameObject tab; // the tab the wheel opens from
	public GameObject wheel; // the wheel of buttons, showing while open
	public List<Toggle> systemButtons; // one per system, in the order of getSystemNames()
	public Toggle lockToggle; // on: the wheel stays open

	// the body's systems ("Skeletal System~001245", ...), in the order of the buttons
	public virtual string[] getSystemNames() {
		List<string> names = new List<string>();
		foreach (Transform system in GameObject.Find("component").transform) names.Add(system.name);
		return names.ToArray();
	}

	public virtual void enableButtonForSystem(int index, bool on) {
		systemButtons[index].setState(on);
	}

	public virtual void enableButtonsForAllSystems(bool on) {
		foreach (Toggle button in systemButtons) button.setState(on);
	}

	// a system's button tapped: the whole system shows, or hides while something of it shows (through the visibility
	// functions, as guiMenu's Systems pop-up does); the state recorded in the history sets the buttons anew
	public virtual void toggleSystem(int index) {
		ReferenceManager refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		string id = refMan.utilityFunctions().getID(getSystemNames()[index]);
		if (systemButtons[index].getState())
			refMan.visibilityFunctions().hideObjectByID(id);
		else
			refMan.visibilityFunctions().showObjectByID(id);
		refMan.historyManager().recordState();
	}

	// the tab tapped: the wheel opens, or closes unless it is locked open
	public virtual void ToggleWheel() {
		if (!wheel.activeSelf || !IsWheelLocked())
			wheel.SetActive(!wheel.activeSelf);
	}

	public virtual void ToggleLock() {
		lockToggle.setState(!lockToggle.getState());
	}

	public virtual void HideWheel(bool hide) {
		gameObject.SetActive(!hide);
	}

	public virtual bool IsWheelLocked() {
		return lockToggle.getState();
	}

	public virtual bool isOpened() {
		return wheel.activeSelf;
	}
}
