/*
 * Shows animation packs through a pair of subsection panels, of which only the active one takes
 * Load, SetContents, UpdateStrings, Unload and Rebuild calls. Paging to another pack goes through
 * LoadToSubsection, which flips the active index, fills the panel that was hidden and asks
 * IAPManager to animate between the two. UnloadToSubsection then empties and hides the panel that
 * was swapped out. currID holds the pack number chosen by SetCurrentSubsection, and PlayMovie uses
 * it to run that pack's free animation.
 */
using UnityEngine;

[System.Serializable]
public class AnimationInAppPurchaseSection : InAppPurchaseSectionBase {
		public AnimationInAppPurchaseSubsection[] subSections;

		protected int currID;
		protected int activeSubsection;
		/// <summary>
		/// Toggles between 0 and 1, so only panels 0 and 1 are ever used; any active value other
		/// than 1 maps to 1.
		/// </summary>
		protected override int inactiveSubsection { get{ return activeSubsection == 1 ? 0 : 1; } }
		public override void Init(){
			type = SectionType.ANIMATION;
			currID = 0;
			activeSubsection = 0;
			base.Init();
			for (int i = 0; i < subSections.Length; i++){
				subSections[i].Init();
				// Only the first panel starts visible; the others wait to be swapped in.
				if(i > 0) subSections[i].gameObject.SetActive(false);
			}
		}

		public override int GetID(){
			return currID;
		}
		public override int GetTotalSubsections(){
			return IAPProductManager.instance.availableAnimations;
		}
		public override int GetCurrentSubsection(){
			return currID;
		}
		public override void SetCurrentSubsection(int i){
			currID = i;
		}

		public override void Load(IAPDataObject data){
			subSections[activeSubsection].Load(data);
		}
		public override void UpdateStrings(string purchaseID, PurchaseStatus purchasingStatus, float downloadProgress, bool purchasedFlag, ReferenceManager refMan){
			subSections[activeSubsection].UpdateStrings(purchaseID, purchasingStatus, downloadProgress, purchasedFlag, refMan);
		}
		public override void SetContents(IAPDataObject data){
			subSections[activeSubsection].SetContents(data);
		}
		public override void LoadToSubsection(IAPDataObject data, int direction){
			// Flip first, so afterwards inactiveSubsection names the panel still on screen, which
			// the animation moves out as the newly loaded one moves in.
			activeSubsection = inactiveSubsection;
			subSections[activeSubsection].gameObject.SetActive(true);
			((IAPDataObject2)data).isAnimation = true;
			subSections[activeSubsection].Load(data);
			IAPManager.instance.AnimateSectionChange(subSections[inactiveSubsection].transform as RectTransform, subSections[activeSubsection].transform as RectTransform, direction);
		}
		public override void Unload(){
			subSections[activeSubsection].Unload();
		}
		public override void UnloadToSubsection(){
			// Acts on the panel that LoadToSubsection switched away from.
			subSections[inactiveSubsection].Unload();
			subSections[inactiveSubsection].gameObject.SetActive(false);
		}

		public override void PlayMovie(){
			// Taps that land during a menu swipe or drag do not start the animation.
			if(GameObject.Find("RefMan").GetComponent<ReferenceManager>().menuSwipeController().IsSwipingOrDragging()) return;
			IAPManager.instance.RunFirstFreeAnimationForPack(currID);
		}

		public override void Rebuild(bool isLandscape){
			subSections[activeSubsection].Rebuild(isLandscape);
		}

		public override void UpdateSize(int titleSize, int descSize, int textDelta, int textSize){
			// Both panels are resized, so the hidden one already has the same sizes when it is
			// swapped in.
			subSections[0].UpdateSize(titleSize, descSize, textDelta, textSize);
			subSections[1].UpdateSize(titleSize, descSize, textDelta, textSize);
		}
	}
