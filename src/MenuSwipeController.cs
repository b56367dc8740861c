using UnityEngine;

// Scrolls the immediate-mode menus with a finger, where the menu says the finger is (guiMenu's touching...()):
// a sideways drag over a row of thumbnails moves the row, an up-and-down drag moves the menu's page, the search
// results or the phone's list; a sideways swipe over the store turns its page. Let go, the menu keeps sliding (a
// swipe) and slows down until it stops, reaches its end (stopSwipe) or a finger stops it, and the tap of that
// finger does not press what lies under it (getSwipeStopPos). A sideways drag elsewhere drags the atlas grid's pages
// (ScrollSnap): let go fast, it swipes a page on or back; slowly, the grid settles on a page.
[System.Serializable]
public class MenuSwipeController : MonoBehaviour
{
	private const float dragThreshold = 10; // pixels a finger moves before it drags rather than taps
	private const float friction = 0.9f; // the part of its speed a swipe keeps from one frame to the next
	private const float stopSpeed = 0.5f; // pixels a frame under which a swipe stops
	private const float swipeSpeed = 1000; // pixels a second a finger lifts from the grid at, at least, to swipe a page

	private ReferenceManager refMan;
	private bool fingerDown = false;
	private bool dragging = false;
	private bool swiping = false;
	private string area = string.Empty; // what the finger moves: "quickviews", "quickviewsVertical", "search", ...
	private Vector2 startPos;
	private Vector2 lastPos;
	private Vector2 velocity; // pixels a frame
	private Vector2 swipeStopPos = new Vector2(-1, -1); // GUI coordinates (from the top left); off screen: none

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	public virtual void Update() {
		guiMenu menu = refMan.guiMenu();
		Vector2 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			if (swiping) {
				stopSwipe();
				swipeStopPos = new Vector2(pos.x, Screen.height - pos.y);
			} else swipeStopPos = new Vector2(-1, -1);
			fingerDown = true;
			startPos = pos;
			lastPos = pos;
			velocity = Vector2.zero;
		} else if (fingerDown && Input.GetMouseButton(0)) {
			if (!dragging && Vector2.Distance(pos, startPos) > dragThreshold) {
				area = areaUnderFinger(menu, pos - startPos);
				dragging = area != string.Empty;
				if (dragging) menu.setBeingDragged(true);
				if (area == "grid") gridPages().OnDragBegin(pos, startPos);
			}
			if (dragging) {
				velocity = pos - lastPos;
				if (area != "store") scroll(menu, velocity, pos);
			}
			lastPos = pos;
		} else if (fingerDown) {
			fingerDown = false;
			if (dragging) {
				dragging = false;
				menu.setBeingDragged(false);
				// the store turns a page; anything else slides on (at least through this frame, so the lifted
				// finger does not press what it lies over)
				if (area == "store") menu.swipeStore(lastPos.x < startPos.x ? 1 : -1);
				else if (area == "grid" && Vector2.Distance(velocity, Vector2.zero) / Time.deltaTime >= swipeSpeed) gridPages().OnSwipe(velocity.x > 0);
				else if (area == "grid") gridPages().OnDragEnd(pos);
				else swiping = true;
			}
		} else if (swiping) {
			scroll(menu, velocity, Vector2.zero);
			velocity *= friction;
			if (Vector2.Distance(velocity, Vector2.zero) < stopSpeed) stopSwipe();
		}
	}

	public virtual void stopSwipe() {
		swiping = false;
		velocity = Vector2.zero;
	}

	public virtual bool IsSwiping() {
		return swiping;
	}

	public virtual bool IsSwipingOrDragging() {
		return swiping || dragging;
	}

	// where the finger that stopped the last swipe came down (off screen once a touch has not stopped one)
	public virtual Vector2 getSwipeStopPos() {
		return swipeStopPos;
	}

	// what a finger moved so far from where it came down drags: "" for nothing
	private string areaUnderFinger(guiMenu menu, Vector2 moved) {
		bool sideways = Mathf.Abs(moved.x) > Mathf.Abs(moved.y);
		if (menu.touchingStore()) return sideways ? "store" : string.Empty;
		if (menu.touchingSearchResults()) return "search";
		if (sideways) {
			if (menu.touchingQuickviewsScroll()) return "quickviews";
			if (menu.touchingAnimationsScroll()) return "animations";
			if (menu.touchingQuizzesScroll()) return "quizzes";
		} else {
			if (menu.touchingQuickviewsVerticalScroll()) return "quickviewsVertical";
			if (menu.touchingAnimationsVerticalScroll()) return "animationsVertical";
			if (menu.touchingQuizzesVerticalScroll()) return "quizzesVertical";
			if (menu.touchingTableUI()) return "table";
		}
		return sideways && gridPages() != null ? "grid" : string.Empty;
	}

	// the atlas grid's pages (the snapping scroll view its thumbnails lie in), while the grid is there
	private ScrollSnap gridPages() {
		GridScreen grid = refMan.gridScreen();
		return grid != null && grid.gameObject.activeInHierarchy ? grid.thumbsParent.parent.GetComponent<ScrollSnap>() : null;
	}

	// moves what the finger drags by delta (screen pixels, y up); fingerPos zero: where the finger last was
	private void scroll(guiMenu menu, Vector2 delta, Vector2 fingerPos) {
		switch (area) {
			case "quickviews": menu.incrementQuickviewsScroll(delta.x, fingerPos); break;
			case "animations": menu.incrementAnimationsScroll(delta.x, fingerPos); break;
			case "quizzes": menu.incrementQuizzesScroll(delta.x, fingerPos); break;
			case "quickviewsVertical": menu.incrementQuickviewsVerticalScroll(delta.y); break;
			case "animationsVertical": menu.incrementAnimationsVerticalScroll(delta.y); break;
			case "quizzesVertical": menu.incrementQuizzesVerticalScroll(delta.y); break;
			case "search": menu.incrementSearchScroll(delta.y); break;
			case "table": menu.incrementScroll(delta.y); break;
		}
	}
}
