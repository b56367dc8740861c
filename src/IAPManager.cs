/*
 * Builds an in-app store screen from a per-language XML file in Resources, whose entries are
 * grouped by a numeric type. Each section's subsections get their own toggle in a shared toggle
 * group. Selecting a toggle runs OnSectionChangeBegin, which loads the section's data. When the
 * user switches to another section, the old and new sections slide using curves written into this
 * object's Animation clip at runtime. An animation event added in Awake calls OnSectionChangeEnd
 * once the slide ends, which unloads the previous selection and re-enables the toggles, while
 * swipes step through the toggles with wrap-around.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityScript.Lang;

/// <summary>
/// Holds one store entry's texts; when file is null or empty the title is used instead, so sprite
/// names can come from the title.
/// </summary>
[Serializable]
public class IAPDataObject
{
	public string file;
	public string title;
	public string description;
	public string[] featuresText;
	
	public IAPDataObject(string f, string t, string d, string[] txt)
	{
		file = f;
		if (file == null || file == String.Empty) file = t;
		title = t;
		description = d;
		featuresText = txt;
	}
	
	/// <summary>
	/// Null selects the iPad folder with "_long"; true gives iPhone with "_tall", false gives
	/// iPhone with "_long". For example, file "Fun &amp; Games" with true gives
	/// "in_app_store/iPhone/fun_games_tall", because the run " &amp; " becomes one underscore.
	/// </summary>
	public virtual string GetSpriteFilename(bool? isPortrait)
	{
		return "in_app_store/" + (isPortrait.HasValue ? "iPhone" : "iPad") + "/" + Regex.Replace(file.ToLower(), "[ &]+", "_") + ((isPortrait == true) ? "_tall" : "_long");
	}
}

[Serializable]
public class IAPManager : MonoBehaviour
{
	/// <summary>
	/// Stays -1 until Start selects the first section.
	/// </summary>
	protected int activeSection = -1;
	private int activeToggle = -1;
	/// <summary>
	/// Together with lastActiveSubsection, records the toggle most recently turned off, so
	/// OnSectionChangeEnd knows what to unload.
	/// </summary>
	private int lastActiveSection = -1;
	private int lastActiveSubsection = -1;
	/// <summary>
	/// Used both as the animation event time and as the last curve key time, so the end callback
	/// fires as the slide finishes.
	/// </summary>
	private float animationLength = 0.5f;
	[NonSerialized]
	public static IAPManager instance;
	
	/// <summary>
	/// Indexed as [type][entry index].
	/// </summary>
	private List<List<IAPDataObject>> IAPData;
	
	
	public Button restoreBtn;
	
	public InAppPurchaseSectionBase[] sections;
	public RectTransform sectionBtnArea;
	public GameObject sectionBtnPrefab;
	public float sectionBtnDelta;
	
	public bool isIPhoneVersion;
	/// <summary>
	/// Set when a swipe wraps around, to flip the slide direction; cleared after each animation.
	/// </summary>
	private bool reverseSwipeDir;
	
	protected ReferenceManager refMan;
	
	private UnityEvent OnInitComplete = new UnityEvent();
	
	public List<Toggle> toggles;
	
	public virtual void Purchase()
	{
		IAPProductManager.instance.Purchase(sections[activeSection].type, sections[activeSection].GetID());
	}
	
	public virtual void UpdateColors(bool isBlack)
	{
		Toggle[] toggles = GetComponentsInChildren<Toggle>(true);
		foreach (Toggle toggle in toggles)
		{
			toggle.setState(isBlack);
		}
	}
	
	public virtual void Restore()
	{
		Debug.Log("Restoring now");
		Unibiller.restoreTransactions();
	}
	
	public virtual void Awake()
	{
		instance = this;
		
		// Finds the reference object by its scene name.
		refMan = GameObject.Find("RefMan").GetComponent("ReferenceManager") as ReferenceManager;
		IAPData = new List<List<IAPDataObject>>();
		readIAPData("in_app_store/" + refMan.systemLoader().getCurrentLanguage() + "/iap_data");
		
		toggles = new List<Toggle>();
		
		// The event is added to the clip so that OnSectionChangeEnd runs animationLength seconds
		// into every playback.
		AnimationEvent animEvent = new AnimationEvent();
		animEvent.functionName = "OnSectionChangeEnd";
		animEvent.time = animationLength;
		GetComponent<Animation>().clip.AddEvent(animEvent);
	}
	
	public virtual void Start()
	{
		RectTransform sectionBtn;
		int i;
		for (i = 0; i < sections.Length; ++i)
		{
			sections[i].Init();
			sections[i].SetContents(IAPData[sections[i].type][sections[i].GetID()]);
			sections[i].gameObject.SetActive(false);
			for (int j = 0; j < sections[i].GetTotalSubsections(); ++j)
			{
				sectionBtn = (GameObject.Instantiate(sectionBtnPrefab) as GameObject).GetComponent<RectTransform>();
				sectionBtn.SetParent(sectionBtnArea, false);
				toggles.Add(sectionBtn.GetComponentInChildren<Toggle>());
				toggles[toggles.Count - 1].group = sectionBtnArea.GetComponent<ToggleGroup>();
				// isOn is set here before the listener below is attached, so the first selection
				// is applied by a direct, unanimated call.
				if (i == 0 && j == 0)
				{
					toggles[toggles.Count - 1].isOn = true;
					activeToggle = toggles.Count - 1;
					
					OnSectionChangeBegin(0,0,true,false);
				}
				// Copies of the loop indices, so each listener keeps its own values instead of
				// sharing the loop variables.
				int sectionIndex = i;
				int subsectionIndex = j;
				int toggleIndex = toggles.Count - 1;
				// Fires on both selection and deselection; deselection only records the last
				// selection.
				toggles[toggles.Count - 1].onValueChanged.AddListener(delegate(bool s)
				{
					OnSectionChangeBegin(sectionIndex, subsectionIndex, s, true);
					if (s) activeToggle = toggleIndex;
				});
			}
		}
		
		float buttonWidth = (sectionBtnPrefab.transform as RectTransform).rect.width;
		for (i = 0; i < toggles.Count; ++i)
		{
			PositionToggle(toggles[i].transform as RectTransform, i, buttonWidth);
		}
		
		OnInitComplete.Invoke();
	}
	
	protected virtual void PositionToggle(RectTransform t, int i, float buttonWidth)
	{
		// Centres the row around zero. For example, with 5 toggles, width 100 and delta 20, index
		// 0 sits at (0-2)*120 = -240 and index 4 at 240.
		t.anchoredPosition = new Vector2((i - UnityBuiltins.parseFloat(toggles.Count - 1) / 2) * (sectionBtnDelta + buttonWidth), 0);
	}
	
	/// <summary>
	/// An "iap" element sets the current file, title, description and type. Type 2 entries are
	/// added straight away with no text, while each following "text" element adds an entry holding
	/// its content under the current type. A missing asset leaves IAPData empty.
	/// </summary>
	public virtual void readIAPData(string fileName)
	{
		XmlTextReader reader = null;
		
		TextAsset xmlAsset = Resources.Load(fileName) as TextAsset;
		
		string file = String.Empty;
		string typeText = null;
		string title = null;
		string description = null;
	
		int type = 0;
		
		if (xmlAsset != null)
		{
			reader = new XmlTextReader(new StringReader(xmlAsset.text));
			reader.XmlResolver = null;
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element : // The node is an element.
						if (reader.Name == "iap")
						{
							file = reader.GetAttribute("file");
							typeText = reader.GetAttribute("type");
							title = reader.GetAttribute("title");
							description = reader.GetAttribute("description");
							
							if (typeText != null)
							{
								type = UnityBuiltins.parseInt(typeText);
								// At most one list is added per element, so a type number must not
								// exceed the current count; types 0, 1, 2 met in that order each
								// get their own list.
								if (IAPData.Count <= type) IAPData.Add(new List<IAPDataObject>());
								if (type == 2) IAPData[type].Add(new IAPDataObject(file,title,description,null));
							}
						}
						else if (reader.Name == "text")
						{
							// Read moves onto the element's inner node, whose Value is the text. A
							// null title means no "iap" element has been read yet.
							if (title != null && reader.Read())
							{	
								string[] txt = new string[1];
								txt[0] = reader.Value;
								IAPData[type].Add(new IAPDataObject2(file,title,description,txt));
							}
						}
						break;
				}
			}
		}
		xmlAsset = null;
	}
	
	public virtual void OnEnable()
	{
		// Paired with the unsubscribe in OnDisable, so disabled screens ignore swipes.
		FingerGestures.OnSwipe += OnSwipe;
		StartCoroutine(IAPProductManager.instance.SetCurrencyStrings());
	}
	
	public virtual void OnDisable()
	{
		FingerGestures.OnSwipe -= OnSwipe;
	}
	
	public virtual void Update()
	{
		// Refreshes the active section's strings every frame.
		if (sections.Length > 0) UpdateStrings(sections[activeSection], sections[activeSection].GetID());
	}
	
	public virtual void UpdateStrings(InAppPurchaseSectionBase section, int purchaseIndex)
	{
		// The third value is 10 for type 0. For other types it is -1 when there is no download;
		// otherwise it is (download progress + extra progress) divided by the paid movie count, so
		// 0.5 + 1.0 over 3 gives 0.5.
		if (section.showBuyRestore) section.UpdateStrings(
			IAPProductManager.instance.GetPurchaseID(section.type, purchaseIndex),
			IAPProductManager.instance.GetPurchasingStatuses(section.type, purchaseIndex),
			section.type > 0 ? (IAPProductManager.instance.GetDownload(purchaseIndex) != null ? (IAPProductManager.instance.GetDownload(purchaseIndex).progress + IAPProductManager.instance.GetDownloadProgress(purchaseIndex)) / UnityBuiltins.parseFloat(refMan.animationsLoader().paidMoviesCounts[purchaseIndex]) : -1) : 10,
			IAPProductManager.instance.GetPurchased(section.type, purchaseIndex),
			refMan);
	}

	public virtual void OnSectionChangeBegin(int index, int subIndex, bool selected, bool animate)
	{	
		if (selected)
		{
			if (activeSection != index)
			{
				int oldSectionIndex = activeSection;
				activeSection = index;
				
				sections[index].gameObject.SetActive(true);
				
				// activeSection already equals index here, so the recursion takes the subsection
				// branch without animation.
				if (subIndex != sections[index].GetCurrentSubsection()) OnSectionChangeBegin(index, subIndex, selected, false);
				else
				{
					sections[index].Load(IAPData[sections[index].type][sections[index].GetID()]);
					UpdateStrings(sections[index], sections[index].GetID());
				}
				
				if (sections[index].showBuyRestore) restoreBtn.gameObject.SetActive(true);
				else restoreBtn.gameObject.SetActive(false);
				
				// Moving to a higher index gives -1, so content slides left; reverseSwipeDir flips
				// this after a wrap-around swipe.
				if (animate) AnimateSectionChange(sections[oldSectionIndex].transform as RectTransform, sections[index].transform as RectTransform, (((index > oldSectionIndex) != reverseSwipeDir)) ? -1 : 1);
			}
			else
			{
				int oldSubsectionIndex = sections[index].GetCurrentSubsection();
				sections[index].SetCurrentSubsection(subIndex);
				
				// An animated change slides within the section; otherwise the section unloads and
				// reloads at the new subsection.
				if (oldSubsectionIndex != subIndex && animate != false) sections[index].LoadToSubsection(IAPData[sections[index].type][subIndex], ((subIndex > oldSubsectionIndex) ? -1 : 1));
				else
				{
					sections[index].Unload();
					sections[index].Load(IAPData[sections[index].type][subIndex]);
				}
				
				UpdateStrings(sections[index], subIndex);
			}
		}
		else
		{
			lastActiveSection = index;
			lastActiveSubsection = subIndex;
		}
	}
	
	/// <summary>
	/// Toggles stay disabled until OnSectionChangeEnd. For example, with width 800, direction -1
	/// and the old section at x 0, the old section moves 0 to -800 while the new one starts at 800
	/// and moves to 0.
	/// </summary>
	public virtual void AnimateSectionChange(RectTransform oldSection, RectTransform newSection, int direction)
	{
		for (int i = 0; i < toggles.Count; ++i)
		{
			toggles[i].interactable = false;
		}
		
		// Clears the curves from the previous slide so only these two sections move.
		GetComponent<Animation>().clip.ClearCurves();
		
		float delta = direction * oldSection.rect.width;
		GetComponent<Animation>().clip.SetCurve(GetHierarchy(oldSection.gameObject), typeof(RectTransform), "m_AnchoredPosition.x", GenerateAnimationCurve(oldSection.anchoredPosition.x, oldSection.anchoredPosition.x + delta));
		
		newSection.anchoredPosition = new Vector2(oldSection.anchoredPosition.x - delta, newSection.anchoredPosition.y);
		
		GetComponent<Animation>().clip.SetCurve(GetHierarchy(newSection.gameObject), typeof(RectTransform), "m_AnchoredPosition.x", GenerateAnimationCurve(newSection.anchoredPosition.x, newSection.anchoredPosition.x + delta));
		
		GetComponent<Animation>().Play();
		
		reverseSwipeDir = false;
	}
	
	public virtual void OnSectionChangeEnd()
	{
		// A different section is unloaded and hidden; when the section stayed the same but its
		// subsection changed, only the subsection is unloaded.
		if (activeSection != lastActiveSection && lastActiveSection > -1)
		{
			sections[lastActiveSection].Unload();
			sections[lastActiveSection].gameObject.SetActive(false);
		}
		else if (sections[lastActiveSection].GetCurrentSubsection() != lastActiveSubsection && lastActiveSubsection > -1)
		{
			sections[lastActiveSection].UnloadToSubsection();
		}
		
		for (int i = 0; i < toggles.Count; ++i)
		{
			toggles[i].interactable = true;
		}
	}
	
	public virtual bool IsLoaded()
	{
		// True only after Start has created toggles.
		return !(toggles == null) && !(toggles.Count == 0);
	}
	
	public virtual void ActivateToggleForAnimation(int pack)
	{
		if (!IsLoaded())
		{
			// Defers the call until Start ends; the listener then clears all listeners, including
			// other deferred ones.
			OnInitComplete.AddListener(delegate()
			{
				ActivateToggleForAnimation(pack);
				OnInitComplete.RemoveAllListeners();
			});
		}
		else toggles[pack + IAPProductManager.instance.availableOtherPurchases].isOn = true;
	}
	
	public virtual void ActivateToggleForID(string id)
	{
		if (!IsLoaded())
		{
			OnInitComplete.AddListener(delegate()
			{
				ActivateToggleForID(id);
				OnInitComplete.RemoveAllListeners();
			});
		}
		else
		{
			IAPProductManager.instance.ActivateToggleForIDHelper(id, (int i) => toggles[i].isOn = true);
		}
	}
	
	public virtual IAPDataObject GetData(int type, int i)
	{
		return IAPData[type][i];
	}
	
	public virtual void RunFirstFreeAnimationForPack(int pack)
	{
		// First throws if the pack has no free animation.
		refMan.animationsLoader().animationsList.Where( (AnimationsObject x) => x.pack == pack && x.free ).First().OnClick(String.Empty, refMan);
	}
	
	public virtual void SwipePrev()
	{
		// Swipes are ignored during a slide.
		if (GetComponent<Animation>().isPlaying) return;
		if (activeToggle > 0) toggles[activeToggle - 1].isOn = true;
		else
		{
			// Wrapping from the first to the last toggle marks the direction as reversed.
			reverseSwipeDir = true;
			toggles[toggles.Count - 1].isOn = true;
		}
	}
	
	public virtual void SwipeNext()
	{
		if (GetComponent<Animation>().isPlaying) return;
		if (activeToggle < toggles.Count - 1) toggles[activeToggle + 1].isOn = true;
		else
		{
			reverseSwipeDir = true;
			toggles[0].isOn = true;
		}
	}
	
	public virtual void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if (direction == FingerGestures.SwipeDirection.Right)
		{
			SwipePrev();
		}
		else if (direction == FingerGestures.SwipeDirection.Left)
		{
			SwipeNext();
		}
	}
	
	/// <summary>
	/// The curve runs from startValue at time 0 to endValue at animationLength.
	/// </summary>
	protected virtual AnimationCurve GenerateAnimationCurve( float startValue, float endValue )
	{
		Keyframe[] keys = new Keyframe[2];
		keys[0] = new Keyframe( 0, startValue, 0, 0 );
		keys[1] = new Keyframe( animationLength, endValue , 6, 100 );
		return new AnimationCurve(keys);
	}
	
	/// <summary>
	/// Builds the path from this object down to obj, excluding this object's own name, as SetCurve
	/// expects. For example, Root/Sections/A gives "Sections/A". The loop ends only on reaching
	/// this transform.
	/// </summary>
	private string GetHierarchy(GameObject obj)
	{
		string hierarchy = String.Empty;
		Transform t = obj.transform;
		
		while (t != transform)
		{
			hierarchy = t.name + ((hierarchy != String.Empty) ? "/" + hierarchy : String.Empty);
			t = t.parent;
		}
		
		return hierarchy;
	}
}
