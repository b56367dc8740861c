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
