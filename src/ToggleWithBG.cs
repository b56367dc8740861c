using UnityEngine;
using UnityEngine.UI;

// A toolbar button laid over its background: making it interactable or not does so for the button's
// controls and the background's alike, so the whole button greys out and stops taking taps.
[System.Serializable]
public class ToggleWithBG : MonoBehaviour
{
	public virtual void setInteractable(bool val) {
		foreach (Selectable control in GetComponentsInChildren<Selectable>(true))
			control.interactable = val;
	}
}
