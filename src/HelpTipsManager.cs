/*
 * Builds and shows help-tip overlays. Awake fills contentFlags with one TipState per ContentFlags
 * key, using a different set for the "IPAD" version than for any other, and updateStatus changes
 * each entry's showState as the app moves between screens. showTips(true) activates this object
 * and instantiates, under helpParent, a prefab from Resources for each entry whose showState is
 * true and which passes checkDependencies, then moves parts of those screens to line up with live
 * UI. On "IPAD" one screen per tip goes into loadedScreens; otherwise a Portrait and a Landscape
 * screen go into loadedScreens and loadedScreensLandscape, and checkScreensForOrientation shows
 * only the set that matches the screen. While the object is active, orientation changes reach
 * checkScreensForOrientation through a listener added in OnEnable and removed in OnDisable, and
 * showTips(false) destroys the screens through removeTips and turns off the help toggles.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;
[Serializable]

	public class HelpTipsManager : MonoBehaviour
	{
		/// <summary>
		/// Keys are ContentFlags values and values are TipState objects. A flag that was never
		/// added reads back as null from the Hashtable, and every lookup in this class treats that
		/// null as a tip that is not shown.
		/// </summary>
		public Hashtable contentFlags;
		/// <summary>
		/// Container for every instantiated tip screen. It is activated in addTipsIPad or
		/// addTipsIPhone and deactivated in removeTips, and destroying its children is how old
		/// screens are removed.
		/// </summary>
		public GameObject helpParent;
		/// <summary>
		/// On "IPAD" this holds every tip screen. On other versions it holds only the Portrait
		/// screens.
		/// </summary>
		private List<GameObject> loadedScreens;
		/// <summary>
		/// Holds the Landscape screens on non-"IPAD" versions only; it stays null on "IPAD".
		/// </summary>
		private List<GameObject> loadedScreensLandscape;
		/// <summary>
		/// Passed as yOffset for the landscape favorites bubble, in place of the default 0 used for
		/// the portrait bubble.
		/// </summary>
		private float tabletFavBubbleOffset = -20.137703f;
		/// <summary>
		/// Looked up by object name in Awake, so an object named "RefMan" with a ReferenceManager
		/// must exist before this component wakes.
		/// </summary>
		private ReferenceManager refMan;
		/// <summary>
		/// Set once in Start from the screen size and kept at 1 whenever the formula would give 0.
		/// </summary>
		private float scaleFactor;
		
		/// <summary>
		/// Registers each tip exactly once. Hashtable.Add throws if the same flag is added twice,
		/// so a flag must not appear in both the shared part and a version branch. Each TipState
		/// gets its own copy of dependencyList, so reusing that variable never changes an entry
		/// that was already added.
		/// </summary>
		public virtual void Awake(){
			refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
			contentFlags = new Hashtable();
			List<ContentFlags> dependencyList = null;
			List<ContentFlags> exclusionList = null;
			contentFlags.Add(ContentFlags.atlasFlag, new TipState(false, "AtlasAllTips", null));
			contentFlags.Add(ContentFlags.mainScreenFlag, new TipState(true, "MainScreenTips", null));
			contentFlags.Add(ContentFlags.mainScreenNoSystemFlag, new TipState(false, "MainScreenNoSystemTips", null));
			// A flag listed here that is not in the table for this version, such as
			// mainScreenSelectedFlag on "IPAD", reads as not shown. It therefore never blocks the
			// system tips.
			exclusionList = new List<ContentFlags>(new ContentFlags[4] { ContentFlags.atlasFlag, ContentFlags.mainScreenSelectedFlag, ContentFlags.atlasQuickviewsFavoritesNoteFlag, ContentFlags.atlasFavoritesEditFlag });
			contentFlags.Add(ContentFlags.mainScreenSystemsFlag, new TipState(true, "MainScreenSystemTips", null, new List<ContentFlags>(exclusionList)));
			// The "IPAD" branch and the other branch register different flag sets. Code that
			// indexes contentFlags directly, as the orientation methods do, may only use flags
			// that exist for the active version.
			if (refMan.universalMaster.getActiveVersion() == "IPAD")
			{
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuickviewsFlag, new TipState(false, "AtlasQuickviewsTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.mainScreenFlag);
				contentFlags.Add(ContentFlags.contentBoxFlag, new TipState(false, "ContentTips", new List<ContentFlags>(dependencyList)));
				contentFlags.Add(ContentFlags.mainScreenTouchFlag, new TipState(true, "MainScreenTouchTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasSwipableFlag, new TipState(false, "AtlasMultiscreenTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasQuickviewsFlag);
				contentFlags.Add(ContentFlags.atlasQuickviewsNotFavoritesFlag, new TipState(false, "AtlasQuickviewsNotFavTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuickviewsFavoritesNoteFlag, new TipState(false, "AtlasQuickviewsFavNotesTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuickviewsFavoritesEditFlag, new TipState(false, "AtlasQuickviewsFavEditTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuizzesFlag, new TipState(false, "AtlasQuizzesTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasMediaFlag, new TipState(false, "AtlasMediaTips", new List<ContentFlags>(dependencyList)));
			}
			else
			{
				contentFlags.Add(ContentFlags.mainScreenSelectedFlag, new TipState(false, "MainScreenSelected", null));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuickviewsBubblesFlag, new TipState(true, "AtlasQuickviewsBubblesTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuickviewsScrollMenuFlag, new TipState(false, "AtlasQuickviewsScrollTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasQuickviewsFlag);
				contentFlags.Add(ContentFlags.atlasFavoritesEditFlag, new TipState(false, "AtlasQuickviewFavEditTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasQuickviewsFlag);
				contentFlags.Add(ContentFlags.atlasQuickviewsFavoritesNoteFlag, new TipState(false, "AtlasQuickviewsFavNotesTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuizzesScrollMenuFlag, new TipState(false, "AtlasQuizzesScrollTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasQuizzesBubblesFlag, new TipState(false, "AtlasQuizzesBubblesTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasMediaScrollMenuFlag, new TipState(false, "AtlasMediaScrollTips", new List<ContentFlags>(dependencyList)));
				dependencyList = new List<ContentFlags>();
				dependencyList.Add(ContentFlags.atlasFlag);
				contentFlags.Add(ContentFlags.atlasMediaBubblesFlag, new TipState(false, "AtlasMediaBubblesTips", new List<ContentFlags>(dependencyList)));
			}
		}
		
		/// <summary>
		/// Hides the whole manager until showTips(true). Deactivating the object also runs
		/// OnDisable, which removes the orientation listener.
		/// </summary>
		public virtual void Start(){
		
		  gameObject.SetActive(false);
			
		  // Averages the width and height ratios against a base resolution. For example, a
		  // 2048x1536 iPad gives (2048/1024 + 1536/768)/2 = 2, and a 1920x1080 phone gives
		  // (1920/1136 + 1080/640)/2 ≈ 1.69. Phones whose short side is under 1080 keep 1.
		  if(refMan.universalMaster.getActiveVersion() == "IPAD")
		  	scaleFactor = ((Mathf.Max(Screen.width,Screen.height)/1024f) + (Mathf.Min(Screen.width,Screen.height)/768f))/2;
		  	else if(Mathf.Min(Screen.width,Screen.height) >= 1080)
		  	scaleFactor = ((Mathf.Max(Screen.width,Screen.height)/1136f) + (Mathf.Min(Screen.width,Screen.height)/640f))/2;
		  	else
		  	scaleFactor = 1;
		  	
		  if(scaleFactor == 0)
		  	scaleFactor = 1;
		}
		
		/// <summary>
		/// Sets the stored state only. Screens that are already showing do not change until tips
		/// are rebuilt by showTips(true). Flags not registered in Awake are ignored.
		/// </summary>
		public virtual void updateStatus(ContentFlags flag, bool state){
			if((RuntimeServices.EqualityOperator(contentFlags[flag], null)) == false)
			(contentFlags[flag] as TipState).showState = state;
		}
		
		/// <summary>
		/// Activation comes first so that OnEnable adds the orientation listener before any screens
		/// exist. On hide, the object is deactivated before removeTips runs.
		/// </summary>
		public virtual	void showTips(bool shouldShow){
			gameObject.SetActive(shouldShow);
			if(shouldShow){
				if(refMan.universalMaster.getActiveVersion() == "IPAD")
					addTipsIPad();
				else
					addTipsIPhone();
				// Makes the back action close the help overlay. The hide path clears that back
				// action again.
				guiMenu.RegisterBackFunction(new Action (()=>{
					showTips(false);
				}));
			}else{
				removeTips();
				// "IPAD" has a single help toggle on the UI bar. Other versions have one toggle on
				// each bottom bar orientation and one on the content box, and all three are turned
				// off.
				if(refMan.universalMaster.getActiveVersion() == "IPAD"){
					refMan.uiBarManager().TurnOffHelpToggle();
				}else{
					refMan.bottomBarLand().TurnOffHelpToggle();
					refMan.bottomBarPort().TurnOffHelpToggle();
					refMan.contentBox().TurnOffHelpToggle();
				}
				guiMenu.ClearBackFunction();
			}
		}
		/// <summary>
		/// Returns false if any dependency is missing or not shown, or if any exclusion is
		/// registered and shown; otherwise it returns true, including when both lists are null. For
		/// example, mainScreenSystemsFlag's tips are skipped while atlasFlag's showState is true,
		/// because atlasFlag is in its exclusion list.
		/// </summary>
		public virtual bool checkDependencies(TipState tipState){
			List<ContentFlags> dependencies = tipState.dependencies;
			List<ContentFlags> exclusions = tipState.exclusions;
			ContentFlags flag = default(ContentFlags);
			TipState tmpTipState = null;
			IEnumerator enumerator;
			if(RuntimeServices.EqualityOperator(dependencies, null) == false)
			{
				enumerator = ((IEnumerable)(dependencies)).GetEnumerator();
				while(enumerator.MoveNext())
				{
					flag = (ContentFlags)enumerator.Current;
					tmpTipState = contentFlags[flag] as TipState;
					if(RuntimeServices.EqualityOperator(tmpTipState, null) || (tmpTipState.showState == false))
						return false;
				}
			}
			if(RuntimeServices.EqualityOperator(exclusions, null) == false)
			{
				enumerator = ((IEnumerable)(exclusions)).GetEnumerator();
				while(enumerator.MoveNext())
				{
					flag = (ContentFlags)enumerator.Current;
					tmpTipState = contentFlags[flag] as TipState;
					if(RuntimeServices.EqualityOperator(tmpTipState, null) == false && (tmpTipState.showState == true))
						return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Uses the opposite sense to the exclusion loop above. It returns true as soon as any
		/// listed flag is missing or not shown, and false when the list is null, empty, or every
		/// flag in it is shown.
		/// </summary>
		public virtual bool checkExclusions(List<ContentFlags> excList){
			if(RuntimeServices.EqualityOperator(excList, null) == false)
			{
				for(int i=0; i<excList.Count; i++)
				{
					TipState tipState = contentFlags[excList[i]] as TipState;
					if(RuntimeServices.EqualityOperator(tipState, null) || (tipState.showState == false))
						return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Aligns the tip's UpperPanel with the content box's right edge and top, and its
		/// LowerPanel near the box's bottom-left corner. The content box's anchoredPosition and
		/// sizeDelta are read as a rect. Each panel keeps its own width and height, so only its
		/// position actually changes.
		/// </summary>
		public virtual void RepositionContentBoxTips(GameObject screen)
		{
			RectTransform upperRT = screen.transform.Find("UpperPanel") as RectTransform;
			RectTransform lowerRT = screen.transform.Find("LowerPanel") as RectTransform;
			RectTransform contentRT = (refMan.contentBox() as ContentBox).transform as RectTransform;
			Rect cpos = new Rect(contentRT.anchoredPosition.x, contentRT.anchoredPosition.y, contentRT.sizeDelta.x, contentRT.sizeDelta.y);
			Rect upos = new Rect(
				cpos.x + cpos.width - upperRT.rect.width,
				cpos.y - 2,
				upperRT.rect.width,
				upperRT.rect.height
			);
			// For example, with the content box at (100, -50) sized 400x600 and a LowerPanel 80
			// high, the panel goes to (103, -50 - 600 + 80 + 43) = (103, -527).
			Rect lpos = new Rect(
				cpos.x + 3,
				cpos.y - cpos.height + lowerRT.rect.height + 43,
				lowerRT.rect.width,
				lowerRT.rect.height
			);
			upperRT.anchoredPosition = new Vector2(upos.x, upos.y);
			upperRT.sizeDelta = new Vector2(upos.width, upos.height);
			lowerRT.anchoredPosition = new Vector2(lpos.x, lpos.y);
			lowerRT.sizeDelta = new Vector2(lpos.width, lpos.height);
			// The lower tip stays visible only when no extra scene is open or the extra scene is
			// "eye".
			if(refMan.guiMenu().GetCurrExtraScene() != string.Empty && (refMan.guiMenu().GetCurrExtraScene() != "eye"))
			{
				lowerRT.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Places the SystemTrayPanel beside the systems tab. The tab's x is scaled by the systems
		/// tab manager's local x scale and shifted 135 right, so a tab at x=200 with scale 0.5 puts
		/// the tray at 235. The y is copied unchanged.
		/// </summary>
		public virtual void RepositionSystemsTabTips(GameObject screen)
		{
			GameObject systemsTab = refMan.systemsTabManager().getSystemsTabObject();
			RectTransform systemsTabRect = systemsTab.GetComponent<RectTransform>();
			RectTransform systemTrayT = screen.transform.Find("SystemTrayPanel") as RectTransform;
			systemTrayT.anchoredPosition = new Vector2(systemsTabRect.anchoredPosition.x*refMan.systemsTabManager().GetComponent<RectTransform>().transform.localScale.x + 135, systemsTabRect.anchoredPosition.y);
			// The icon part of the tray bubble is shown only while the systems tab is open.
			if(!refMan.systemsTabManager().isOpen())
				systemTrayT.Find("SystemIconPanel").gameObject.SetActive(false);
			else
				systemTrayT.Find("SystemIconPanel").gameObject.SetActive(true);
				
		}
		/// <summary>
		/// Shorthand that moves the screen's "Panel 1" child with no extra offset.
		/// </summary>
		private void TabletMoveSystemBubbles(GameObject screen, GameObject btnObj, string btnName)
		{
			TabletMoveSystemBubbles(screen, screen.transform.Find("Panel 1") as RectTransform, btnObj, btnName);
		}
		
		private void TabletMoveSystemBubbles(GameObject screen, RectTransform movBubble, GameObject btnObj, string btnName)
		{
			TabletMoveSystemBubbles(screen, movBubble, btnObj, btnName, 0);
		}
		
		/// <summary>
		/// Moves movBubble vertically to sit below the button found by btnName, keeping its x. New
		/// y = button y - (button height/2 + yOffset) * button y scale. For example, a button at
		/// y=-300 that is 100 high with scale 1 gives -350 with yOffset 0, and about -329.86 with
		/// tabletFavBubbleOffset. GameObject.Find only finds active objects, so the named button
		/// must be active.
		/// </summary>
		private void TabletMoveSystemBubbles(GameObject screen, RectTransform movBubble, GameObject btnObj, string btnName, float yOffset)
		{
			RectTransform buttonRect = GameObject.Find(btnName).transform as RectTransform;
		
			(movBubble.transform as RectTransform).anchoredPosition = new Vector2((movBubble.transform as RectTransform).anchoredPosition.x, buttonRect.anchoredPosition.y - (buttonRect.sizeDelta.y/2+yOffset)*buttonRect.transform.localScale.y);
		}
		
		
		/// <summary>
		/// Loads one prefab per tip from "helpbox_prefabs/ipad/" plus prefabName and skips any tip
		/// whose prefab is missing. Hashtable enumeration order is unspecified, so the order of
		/// screens under helpParent does not follow the order used in Awake.
		/// </summary>
		public virtual void addTipsIPad()
		{
			bool active = true;
			helpParent.SetActive(true);
			if(RuntimeServices.EqualityOperator(loadedScreens, null))
				loadedScreens = new List<GameObject>();
			
			// Clearing only forgets references. Screens from an earlier call are destroyed only
			// through removeTips.
			loadedScreens.Clear();
			
			GameObject prefab = null;
			foreach(DictionaryEntry item in contentFlags)
			{
				TipState tipState = item.Value as TipState;
				if((tipState.showState == active) && (checkDependencies(tipState) == active))
				{
							
					prefab = (GameObject)Resources.Load(RuntimeServices.op_Addition("helpbox_prefabs/ipad/", tipState.prefabName));
					if(prefab != null)
					{
						GameObject tipScreen = Instantiate(prefab);
						loadedScreens.Add(tipScreen);
						// worldPositionStays is false, so the prefab keeps its authored anchored
						// layout under helpParent.
						loadedScreens[loadedScreens.Count-1].transform.SetParent(helpParent.transform, false);
							if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.contentBoxFlag)){
								RepositionContentBoxTips(tipScreen);
							}else if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.mainScreenSystemsFlag)){
								RepositionSystemsTabTips(tipScreen);
							}else if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.atlasQuickviewsFlag)){
								TabletMoveSystemBubbles(tipScreen, refMan.gridScreen().viewButtons, "Regional");
							}else if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.atlasQuizzesFlag)){
								TabletMoveSystemBubbles(tipScreen, refMan.gridScreen().quizButtons, "SkeletonSystem");
							}else if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.atlasMediaFlag)){
								TabletMoveSystemBubbles(tipScreen, refMan.gridScreen().animationButtons, "SkeletonSystem");
							}else if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.atlasFlag) || RuntimeServices.EqualityOperator(item.Key, ContentFlags.atlasQuickviewsNotFavoritesFlag)){
								Transform altPanel1 = tipScreen.transform.Find("AltPanel P1");
								Transform altPanel2 = tipScreen.transform.Find("AltPanel L1");
								Transform altPanel3 = tipScreen.transform.Find("AltPanel P2");
								Transform altPanel4 = tipScreen.transform.Find("AltPanel L2");
								// Only the not-favorites tip lines its bubbles up with the
								// "FavoritesSystem" button. The landscape bubble uses the extra
								// offset.
								if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.atlasQuickviewsNotFavoritesFlag)){
									TabletMoveSystemBubbles(tipScreen, altPanel1.GetComponent<RectTransform>(), refMan.gridScreen().viewButtons, "FavoritesSystem");
									TabletMoveSystemBubbles(tipScreen, altPanel2.GetComponent<RectTransform>(), refMan.gridScreen().viewButtons, "FavoritesSystem", tabletFavBubbleOffset);
								}
								if(Screen.width > Screen.height)
								{
									altPanel1.gameObject.SetActive(false);
									altPanel2.gameObject.SetActive(true);
									if(altPanel3 != null)
									{	
										altPanel3.gameObject.SetActive(false);
										altPanel4.gameObject.SetActive(true);
									}
								}else{
									altPanel2.gameObject.SetActive(false);
									altPanel1.gameObject.SetActive(true);
									if(altPanel3 != null)
									{	
										altPanel4.gameObject.SetActive(false);
										altPanel3.gameObject.SetActive(true);
									}
								}
							}else if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.mainScreenFlag) && (refMan.guiMenu().GetCurrExtraScene() != string.Empty && (refMan.guiMenu().GetCurrExtraScene() != "eye"))){
									GameObject multipanel = tipScreen.transform.Find("MultiSelectPanel").gameObject;
									multipanel.SetActive(false);
							}
					}
				}
			}
		}
		/// <summary>
		/// For each visible tip, tries to load both a Portrait and a Landscape prefab under
		/// "helpbox_prefabs/iphone/", and either may be missing. Both sets stay in the hierarchy,
		/// and the final checkScreensForOrientation call decides which set is visible.
		/// </summary>
		public virtual void addTipsIPhone()
		{
			bool active = true;
			
			helpParent.SetActive(true);
			if(RuntimeServices.EqualityOperator(loadedScreens, null))
				loadedScreens = new List<GameObject>();
				
			if(RuntimeServices.EqualityOperator(loadedScreensLandscape, null))
				loadedScreensLandscape = new List<GameObject>();
			
			loadedScreens.Clear();
			loadedScreensLandscape.Clear();
			
			GameObject portraitPrefab = null;
			GameObject landscapePrefab = null; 
			RectTransform systemTabPos = (refMan.systemWheel().transform as RectTransform);
			foreach(DictionaryEntry item in contentFlags)
			{
				TipState tipState = item.Value as TipState;
				if((tipState.showState == active) && (checkDependencies(tipState) == active))
				{
					portraitPrefab = (GameObject)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("helpbox_prefabs/iphone/", tipState.prefabName), "Portrait"));
					RectTransform movPanel1 = null;
					RectTransform movPanel2 = null;
					RectTransform movPanel3 = null;
					RectTransform movPanel4 = null;
					RectTransform mpPanelTransform = null;
					Vector3 oriPos = new Vector3();
					if(portraitPrefab != null)
					{
						GameObject tipScreen = Instantiate(portraitPrefab);
						loadedScreens.Add(tipScreen);
						loadedScreens[loadedScreens.Count-1].transform.SetParent(helpParent.transform, false);
						
						// While the bottom bar is up, the main screen tips' movable panels are
						// raised 120 world units in portrait. In landscape below, they are shifted
						// 120 to the right instead. Missing panels are skipped.
						if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.mainScreenFlag) || RuntimeServices.EqualityOperator(item.Key, ContentFlags.mainScreenSelectedFlag)){
							if((refMan.barController() as BottomBarControl).isBarUP() == true){
								movPanel1 = tipScreen.transform.Find("MovePanel P1") as RectTransform;
								movPanel2 = tipScreen.transform.Find("MovePanel P2") as RectTransform;
								movPanel3 = tipScreen.transform.Find("MovePanel P3") as RectTransform;
								movPanel4 = tipScreen.transform.Find("MovePanel P4") as RectTransform;
								if(movPanel1 != null)
									movPanel1.transform.position = new Vector3(movPanel1.transform.position.x, movPanel1.transform.position.y+120, movPanel1.transform.position.z);
								if(movPanel2 != null)
									movPanel2.transform.position = new Vector3(movPanel2.transform.position.x, movPanel2.transform.position.y+120, movPanel2.transform.position.z);
								if(movPanel3 != null)
									movPanel3.transform.position = new Vector3(movPanel3.transform.position.x, movPanel3.transform.position.y+120, movPanel3.transform.position.z);
								if(movPanel4 != null)
									movPanel4.transform.position = new Vector3(movPanel4.transform.position.x, movPanel4.transform.position.y+120, movPanel4.transform.position.z);
							}
						}
					}
					landscapePrefab = (GameObject)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("helpbox_prefabs/iphone/", tipState.prefabName), "Landscape"));
					if(landscapePrefab != null)
					{
						GameObject landscapeTipScreen = Instantiate(landscapePrefab);
						loadedScreensLandscape.Add(landscapeTipScreen);
						loadedScreensLandscape[loadedScreensLandscape.Count-1].transform.SetParent(helpParent.transform, false);
						if(RuntimeServices.EqualityOperator(item.Key, ContentFlags.mainScreenFlag) || RuntimeServices.EqualityOperator(item.Key, ContentFlags.mainScreenSelectedFlag)){
							if((refMan.barController() as BottomBarControl).isBarUP() == true){
								movPanel1 = landscapeTipScreen.transform.Find("MovePanel L1") as RectTransform;
								movPanel2 = landscapeTipScreen.transform.Find("MovePanel L2") as RectTransform;
								movPanel3 = landscapeTipScreen.transform.Find("MovePanel L3") as RectTransform;
								movPanel4 = landscapeTipScreen.transform.Find("MovePanel L4") as RectTransform;
								if(movPanel1 != null)
									movPanel1.transform.position = new Vector3(movPanel1.transform.position.x+120, movPanel1.transform.position.y, movPanel1.transform.position.z);
								if(movPanel2 != null)
									movPanel2.transform.position = new Vector3(movPanel2.transform.position.x+120, movPanel2.transform.position.y, movPanel2.transform.position.z);
								if(movPanel3 != null)
									movPanel3.transform.position = new Vector3(movPanel3.transform.position.x+120, movPanel3.transform.position.y, movPanel3.transform.position.z);
								if(movPanel4 != null)
									movPanel4.transform.position = new Vector3(movPanel4.transform.position.x+120, movPanel4.transform.position.y, movPanel4.transform.position.z);
							}
						}
					}
				}
			}
			// Shows the set that matches the current screen shape and places the system tray
			// bubble.
			checkScreensForOrientation(Screen.width > Screen.height);
		}
		/// <summary>
		/// When status is true, hides the bubble's own images and texts and shows its
		/// SystemIconPanel; when false, it does the reverse. The icon panel is deactivated first so
		/// that GetComponentsInChildren, which skips inactive objects, does not collect its
		/// graphics and disable them.
		/// </summary>
		private void SwapSystemBubble(RectTransform systemBubbleT, bool status)
		{
			systemBubbleT.Find("SystemIconPanel").gameObject.SetActive(false);
			int i = 0;
			Image[] images = systemBubbleT.GetComponentsInChildren<Image>();
			for(int l = images.Length; i<l; i++){
				if(images[i].gameObject.activeInHierarchy)
					images[i].enabled = !status;
			}
			i = 0;
			
			Text[] texts = systemBubbleT.GetComponentsInChildren<Text>();
			for(int l = texts.Length; i<l; i++){
				if(texts[i].gameObject.activeInHierarchy)
					texts[i].enabled = !status;
			}
			systemBubbleT.Find("SystemIconPanel").gameObject.SetActive(status);
		}
		/// <summary>
		/// Called directly after building the phone tips and again as the orientation-change
		/// listener; it does nothing on "IPAD". contentFlags must contain mainScreenSystemsFlag,
		/// which Awake adds for every version.
		/// </summary>
		public virtual void checkScreensForOrientation(bool isLandscape)
		{
			if(refMan.universalMaster.getActiveVersion() != "IPAD"){
				int i = 0;
				
				Vector3[] corners = null;	
				RectTransform systemTrayT = null;
				Vector3 trayPosition = new Vector3();
				RectTransform systemTabPos = (refMan.systemWheel().transform as RectTransform);
				RectTransform systemTrayPos = refMan.systemWheel().tab.GetComponent<RectTransform>();
				if(loadedScreens != null && loadedScreensLandscape != null)
				{	
					for(i = 0; i < loadedScreens.Count; i++){
						loadedScreens[i].SetActive(!isLandscape);
						// Screens are matched by name. Instantiate names a clone after its prefab,
						// so "MainScreenSystemTipsPortrait(Clone)" contains the prefabName
						// "MainScreenSystemTips".
						if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.mainScreenSystemsFlag] as TipState).prefabName) >= 0){
							systemTrayT = loadedScreens[i].transform.Find("SystemTrayPanel") as RectTransform;
							// Places the portrait tray left of the system wheel. With the wheel at
							// (300, -200) and a size of 150x400, the tray goes to (300 - 150 + 5,
							// -200 + 200 - 70) = (155, -70).
							systemTrayT.anchoredPosition = new Vector2(systemTabPos.anchoredPosition.x - systemTabPos.rect.width+5, systemTabPos.anchoredPosition.y + systemTabPos.rect.height/2 - 70);
							SwapSystemBubble(systemTrayT, refMan.systemWheel().isOpened());
						}
					}
					for(i = 0; i < loadedScreensLandscape.Count; i++){
						loadedScreensLandscape[i].SetActive(isLandscape);
						if(loadedScreensLandscape[i].name.IndexOf((contentFlags[ContentFlags.mainScreenSystemsFlag] as TipState).prefabName) >= 0){
							systemTrayT = loadedScreensLandscape[i].transform.Find("SystemTrayPanel") as RectTransform;
							// The landscape tray uses half the wheel tab's width in place of the
							// fixed 5 and sits 190 above the wheel's vertical centre line instead
							// of 70.
							systemTrayT.anchoredPosition = new Vector2(systemTabPos.anchoredPosition.x - systemTabPos.rect.width + systemTrayPos.rect.width/2, systemTabPos.anchoredPosition.y + systemTabPos.rect.height/2 - 190);
							SwapSystemBubble(systemTrayT, refMan.systemWheel().isOpened());
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs only on "IPAD". It repeats addTipsIPad's per-tip positioning on screens that
		/// already exist, matching each one by its name. The first matching branch wins, and the
		/// multi-select hiding for main screen tips is not repeated. Every flag indexed here is
		/// registered only on the "IPAD" path.
		/// </summary>
		public virtual void checkContentTipsForOrientation()
		{
			int i = 0;
			
			if(refMan.universalMaster.getActiveVersion() == "IPAD" && !RuntimeServices.EqualityOperator(loadedScreens, null))
			{	
				for(i = 0; i < loadedScreens.Count; i++){
					if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.contentBoxFlag] as TipState).prefabName) >= 0)
						RepositionContentBoxTips(loadedScreens[i]);
					else if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.mainScreenSystemsFlag] as TipState).prefabName) >= 0)
						RepositionSystemsTabTips(loadedScreens[i]);
					else if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.atlasQuickviewsFlag] as TipState).prefabName) >= 0)
						TabletMoveSystemBubbles(loadedScreens[i], refMan.gridScreen().viewButtons, "Regional");
					else if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.atlasQuizzesFlag] as TipState).prefabName) >= 0)
						TabletMoveSystemBubbles(loadedScreens[i], refMan.gridScreen().quizButtons, "SkeletonSystem");
					else if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.atlasMediaFlag] as TipState).prefabName) >= 0)
						TabletMoveSystemBubbles(loadedScreens[i], refMan.gridScreen().animationButtons, "SkeletonSystem");
					else if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.atlasFlag] as TipState).prefabName) >= 0 || loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.atlasQuickviewsNotFavoritesFlag] as TipState).prefabName) >= 0)
					{
						Transform altPanel1 = loadedScreens[i].transform.Find("AltPanel P1");
						Transform altPanel2 = loadedScreens[i].transform.Find("AltPanel L1");
						Transform altPanel3 = loadedScreens[i].transform.Find("AltPanel P2");
						Transform altPanel4 = loadedScreens[i].transform.Find("AltPanel L2");
						if(loadedScreens[i].name.IndexOf((contentFlags[ContentFlags.atlasQuickviewsNotFavoritesFlag] as TipState).prefabName) >= 0)
						{
							TabletMoveSystemBubbles(loadedScreens[i], altPanel1.GetComponent<RectTransform>(), refMan.gridScreen().viewButtons, "FavoritesSystem");
							TabletMoveSystemBubbles(loadedScreens[i], altPanel2.GetComponent<RectTransform>(), refMan.gridScreen().viewButtons, "FavoritesSystem", tabletFavBubbleOffset);
						}
						if(Screen.width > Screen.height)
						{
							altPanel1.gameObject.SetActive(false);
							altPanel2.gameObject.SetActive(true);
							if(altPanel3 != null)
							{	
								altPanel3.gameObject.SetActive(false);
								altPanel4.gameObject.SetActive(true);
							}
						}else{
							altPanel2.gameObject.SetActive(false);
							altPanel1.gameObject.SetActive(true);
							if(altPanel3 != null)
							{	
								altPanel4.gameObject.SetActive(false);
								altPanel3.gameObject.SetActive(true);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Destroy takes effect at the end of the frame, so removing children while iterating
		/// helpParent's transform is allowed. The landscape list exists only on non-"IPAD"
		/// versions, so it is cleared only there.
		/// </summary>
		public virtual void removeTips()
		{
			foreach(Transform child in helpParent.transform){
				Object.Destroy(child.gameObject);
			}
			loadedScreens.Clear();
			if(refMan.universalMaster.getActiveVersion() != "IPAD")
				loadedScreensLandscape.Clear();
			helpParent.SetActive(false);
		}
		
		/// <summary>
		/// OnEnable and OnDisable follow the object's active state, so orientation events arrive
		/// only while showTips has the overlay active.
		/// </summary>
		public virtual void OnEnable() {        
		    OrientationManager.Instance().onOrientationChange.AddListener(this.checkScreensForOrientation);
		}
		
		public virtual void OnDisable() {
		    OrientationManager.Instance().onOrientationChange.RemoveListener(this.checkScreensForOrientation);
		}
	}
