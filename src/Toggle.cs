using UnityEngine;
using UnityEngine.UI;

// The app's uGUI toggle: a UnityEngine.UI.Toggle that also holds the app's own two-state look. getState/setState
// keep the state apart from isOn (which a toggle group still uses for its selection) and show it by switching
// the toggle's image between upSprite (off) and downSprite (on): a pressed toolbar button, a bar in its
// black or white colours.
[System.Serializable]
public class Toggle : UnityEngine.UI.Toggle
{
	public Sprite upSprite;
	public Sprite downSprite;

	private bool state = false;

	public virtual bool getState() {
		return state;
	}

	public virtual void setState(bool val) {
		state = val;
		(targetGraphic as Image).sprite = val ? downSprite : upSprite;
	}
}
