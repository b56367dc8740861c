using UnityEngine;

// guiMenu's state and the members the other scripts call on it.
public partial class guiMenu : MonoBehaviour
{
	protected ReferenceManager refMan;
	protected TextboxManager textboxMgr;

	protected bool retinaDisplay = false;
	protected bool touchingGUI = false;
	protected bool beingDragged = false;
	protected bool drawFlag = false;
	protected bool joystickFlag = false;
	protected bool isQuizModeActive = false;
	protected bool textboxesVisible = false;
	protected bool showingDrawPopupWarning = false;
	protected int landscapeOffset = 0;
	protected int tabOffset = 0;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		textboxMgr = refMan.textboxManager();
		// a retina screen has twice the points of the first iPad (768) or iPhone (320) on its short side
		int shortSide = Mathf.Min(Screen.width, Screen.height);
		retinaDisplay = (refMan.universalMaster.getActiveVersion() == "IPAD") ? shortSide >= 1536 : shortSide >= 640;
	}

	public virtual bool getRetinaDisplay() {
		return retinaDisplay;
	}

	public virtual int getRetinaFactor() {
		return retinaDisplay ? 2 : 1;
	}

	// the touch began on the menu's bars (see Update), so the body leaves it alone
	public virtual bool checkTouch(bool excludeNav) {
		return touchingGUI;
	}

	public virtual bool DrawActive() {
		return drawFlag;
	}

	public virtual bool isInScrollView() {
		return beingDragged;
	}

	public virtual int getQuickviewsTabWidth() {
		return tabOffset;
	}

	public virtual int getLandscapeOffset() {
		return landscapeOffset;
	}

	public virtual bool getJoystickFlag() {
		return joystickFlag;
	}

	public virtual void doubleTapAt(Vector2 fingerPos) {
		if (textboxesVisible && !showingDrawPopupWarning)
			textboxMgr.DoubleTap(fingerPos);
	}

	public virtual bool getIsQuizModeActive() {
		return isQuizModeActive;
	}

	public virtual void enterQuizMode() {
		isQuizModeActive = true;
	}

	public virtual void leaveQuizMode() {
		isQuizModeActive = false;
	}
}
