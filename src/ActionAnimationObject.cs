using UnityEngine;

// A muscle action (muscleactions/actions, read by MuscleActions): an animation of muscles at work, played as a
// view of its own (its timeline) for its duration. The menu lists them under "Muscle Actions"; the muscle IAP
// view offers those of the selected muscle.
[System.Serializable]
public class ActionAnimationObject : MenuObject
{
	public int uID;
	public string thumbName; // muscleactions/thumbs/<thumbName>
	public string timeline;
	public float duration; // seconds

	public ActionAnimationObject(int newID, string newName, string newThumbName, string newTimeline, float newDuration) {
		uID = newID;
		name = newName;
		thumbName = newThumbName;
		timeline = newTimeline;
		duration = newDuration;
	}

	public virtual Sprite thumbSprite {
		get { return LoadThumbSprite(); }
	}

	public override Sprite LoadThumbSprite() {
		return Resources.LoadAll<Sprite>("muscleactions/thumbs/" + thumbName)[0];
	}

	// picked in the menu: the action plays in the content box and the menu closes; while the muscle IAP is not
	// bought, the store opens on it instead
	public override void OnClick(string system, ReferenceManager refMan) {
		if (!IAPProductManager.instance.GetPurchased(IAPProductManager.MUSCLE_ID)) {
			refMan.barController().store("Muscle IAP");
			IAPManager.instance.ActivateToggleForID(IAPProductManager.MUSCLE_ID);
			return;
		}
		refMan.contentBox().GoToAction(name);
		(refMan.contentBox() as ContentBox).LoadAction(this);
		if (refMan.universalMaster.getActiveVersion() == "IPAD") refMan.uiBarManager().ActivateLampshadeButtons();
		else refMan.activeBottomBar().ToggleMenu();
	}
}
