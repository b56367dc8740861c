/*
 * Searches a list of text entries against a typed query, spreading the scoring over frames, and
 * also keeps an alphabetical index of the same entries. addEntry fills textData, search normalizes
 * the query and sets searchOn, and Update then scores up to searchesPerFrame entries per frame
 * through searchData. Once every entry is scored, Update sorts resultArray into lastResult by
 * similarity, and callers poll isSearching and read getLatestResults. initialize should run after
 * entries are added, because prepareAlphabeticalIndexes takes a snapshot of textData that
 * returnAlphabeticalIndex later filters by gender.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class SearchFunctions : MonoBehaviour {
	
	private float tokenSize;
	private float tolerance;
	private float procTime;
	private float procDelay;
	private int searchesPerFrame;
	private UnityScript.Lang.Array textData;

	private string lastGender;
	public bool changedGender;

	private UnityScript.Lang.Array tokenData;
	private ArrayList sortedIndexResults;
	private string searchTerm;
	private Hashtable inputVector;
	private UnityScript.Lang.Array resultArray;
	/// <summary>
	/// Cursor into textData for the running search; searchData casts it to int.
	/// </summary>
	private float idx;
	private string initiator = "#";
	private string terminator = "%";
	
	private UnityScript.Lang.Array lastResult;
	private bool redoSearch;
	private float lastSearchEndTime;
	private bool searchOn;
	private bool initialized;

	public Hashtable sceneIDHash;
	private ReferenceManager refMan;
	
	public virtual void Awake () {
		refMan = (ReferenceManager)(GameObject.Find("RefMan").GetComponent("ReferenceManager"));
		sceneIDHash = new Hashtable();
	}
	public virtual void Start () {
		tokenSize = 3;
		tolerance = 1;
		procTime = 0.1f;
		procDelay = 0.1f;
		searchesPerFrame = 150;
		redoSearch = false;
		lastSearchEndTime = -1;
		textData = new UnityScript.Lang.Array();
		tokenData = new UnityScript.Lang.Array();
		searchOn = false;
	}
	public virtual void FixedUpdate () {

	}
	public virtual void Update () {
		if(searchOn == true) {
			changedGender = false;
			int loopLimit = 0;
			UnityScript.Lang.Array sortedResults;
			float maxSim;
			int ii;
			
			// Caps work per frame: with 150 per frame and 400 entries, scoring finishes on the
			// third frame.
			for(loopLimit = 0; (loopLimit < searchesPerFrame) && (idx < textData.length); loopLimit++) {
				searchData(idx++);
			}
			
			if(idx >= textData.length) {
				sortedResults = new UnityScript.Lang.Array();
				
				maxSim = -1;
				float resultSim = 0;
				int maxIndex = 0;
				// Selection sort: each pass moves the highest remaining similarity into
				// sortedResults and removes it, so resultArray ends empty. The strict > keeps the
				// earlier entry on ties.
				while (resultArray.length > 0) {
					maxIndex = -1;
					maxSim = -1;
					for (ii = 0; ii < resultArray.length; ii++) {
						resultSim = (resultArray[ii] as ResultObject).similarity;
						if ( resultSim > maxSim) {
							maxSim = resultSim;
							maxIndex = ii;
						}
					}
					sortedResults.Push(resultArray[maxIndex]);
					resultArray.RemoveAt(maxIndex);
				}
				lastResult = sortedResults;
				searchOn = false;

			}
		}
	}

	/// <summary>
	/// Clears entries only; sortedIndexResults keeps its old snapshot until
	/// prepareAlphabeticalIndexes runs again.
	/// </summary>
	public virtual void resetSearchTerms() {
		textData = new UnityScript.Lang.Array();
		tokenData = new UnityScript.Lang.Array();
	}
	
	public virtual bool isSearching() {	
		return searchOn;
	}
	
	public virtual UnityScript.Lang.Array getLatestResults() {
		return lastResult;
	}
	
	public virtual void addEntry(string key, string val, int genderLayer) {
		// Cuts the key at the first '#' and turns brackets into parentheses, so "Heart [left]#2"
		// becomes "Heart (left)". It is stored lowercased for matching, with the cased form kept
		// alongside.
		if(key.IndexOf("#") != -1) key = key.Substring(0, key.IndexOf("#"));
		key = key.Replace("[", "(");
		key = key.Replace("]", ")");

		textData.push(new TextDataUnit(key.ToLower(), val, key));
	}
	
	public virtual void search(string str) {
		
		// Trims spaces at both ends, then keeps only words of 3 or more characters, so " the ab
		// liver " becomes "the liver". If every word is dropped, no entry scores and the result
		// list ends empty.
		while(str.Length > 0 && str.LastIndexOf(" ") == str.Length-1) {
			str = str.Substring(0, str.LastIndexOf(" "));
		}
		while(str.IndexOf(" ") == 0) {
			str = str.Substring(1, str.Length-1);
		}
		searchTerm = str.ToLower();
		UnityScript.Lang.Array tmpArr;
		tmpArr = new UnityScript.Lang.Array(searchTerm.Split(" "[0]));
		string tmpStr = "";
		for (int ii = 0; ii < tmpArr.length; ii ++) {
			if ((tmpArr[ii] as string).Length >= 3) {
				if (tmpStr != "") tmpStr = tmpStr + " " + tmpArr[ii];
				else tmpStr = (string)tmpArr[ii];
			}
		}
		searchTerm = tmpStr;
		resultArray = new UnityScript.Lang.Array();
		// Resets the cursor and results so the next Update starts a fresh pass.
		idx = 0;		
		searchOn = true;
	}
	
	public virtual void returnAlphabeticalIndex() {
		List<ResultObject> tempList = new List<ResultObject>();
		
		for(int ii = 0; ii < sortedIndexResults.Count; ii++) {
			// On "IPHONE" both branches may apply; otherwise an entry is kept only if it is not
			// marked for the opposite gender.
			if( ((refMan.genderManager().getGender() == "female") || (refMan.getActiveVersion() == "IPHONE")) && !refMan.genderManager().isObjectMale((sortedIndexResults[ii] as ResultObject).val) ) {
				tempList.Add((sortedIndexResults[ii] as ResultObject));
			} else if ( ((refMan.genderManager().getGender() == "male") || (refMan.getActiveVersion() == "IPHONE")) && !refMan.genderManager().isObjectFemale((sortedIndexResults[ii] as ResultObject).val) ) {
				tempList.Add((sortedIndexResults[ii] as ResultObject));
			}
		}
		lastResult = new UnityScript.Lang.Array(tempList.ToArray());
		searchOn = false;
	}
	
	public virtual void prepareAlphabeticalIndexes() {
		int ii = 0;
		string ssName = "";
		ResultObject resObj = null;
		ArrayList tempArr = new ArrayList();

		for(ii=0; ii<textData.length; ii++) {
			ssName = findSystemName((textData[ii] as TextDataUnit).val);
			// Index entries all get similarity 1; their order comes from resultObjectComparer.
			resObj = new ResultObject((textData[ii] as TextDataUnit).key, (textData[ii] as TextDataUnit).val, 1, (textData[ii] as TextDataUnit).origStr, ssName);
			tempArr.Add(resObj);
		}
		tempArr.Sort(new resultObjectComparer());

		sortedIndexResults = tempArr;
	}
	
	public virtual void initialize() {
		lastGender = refMan.genderManager().getGender();
		initialized = true;
		prepareAlphabeticalIndexes();
	}

	private string findSystemName(string objId) {
		GameObject gObj = null;
		GameObject system = null;
		string ssName = "";
		// Looks the id up as a scene object first and takes the first word of its system's name,
		// translated through uiTextHash. Ids not found there fall back to sceneIDHash.
		gObj = (refMan.xmlFunctions().gameobjectIDHash[objId] as GameObject);
		if(gObj != null) {
			system = refMan.utilityFunctions().findSystem(gObj);
			if (system.name.IndexOf(" ") != -1)
				ssName = system.name.Substring(0, system.name.IndexOf(" "));
			ssName = (refMan.systemLoader().uiTextHash[ssName.ToLower()] as string);			
		} else {
			ssName = (sceneIDHash[objId] as string);
		}
		
		return ssName;
	}

	private void searchData(float textIndex) {
		string ssName = "";
		ssName = findSystemName((textData[(int)textIndex] as TextDataUnit).val);

		ResultObject resOb = new ResultObject((textData[(int)textIndex] as TextDataUnit).key, (textData[(int)textIndex] as TextDataUnit).val, 0, (textData[(int)textIndex] as TextDataUnit).origStr, ssName);
		UnityScript.Lang.Array terms = new UnityScript.Lang.Array(searchTerm.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
		float result = 0;
		float tempRes;
		
		for(int i = 0; i < terms.length; i+=1) {
			// Per term, a prefix match adds 1000/len, a suffix match 100/len, and a containment
			// match 300/len for terms of at least tokenSize characters. For the key "left lung" (9
			// chars), "left" adds about 111.1 and "lung" about 11.1.
			if((textData[(int)textIndex] as TextDataUnit).key.IndexOf((terms[i] as string)) == 0)
				result += 1000f/(textData[(int)textIndex] as TextDataUnit).key.Length;
			else if((textData[(int)textIndex] as TextDataUnit).key.EndsWith((terms[i] as string)))
				result += 100f/(textData[(int)textIndex] as TextDataUnit).key.Length;
			else if((terms[i] as string).Length >= tokenSize && (textData[(int)textIndex] as TextDataUnit).key.IndexOf((terms[i] as string)) != -1) {
				result += 300f/(textData[(int)textIndex] as TextDataUnit).key.Length;
			}
		}
		// Averages over the terms and then halves against the starting 0: the example gives
		// 122.2/2 = 61.1, and a similarity near 30.6.
		tempRes = result/terms.length;
		if(result!=0)
			resOb.similarity = (resOb.similarity + tempRes)/2;
		// Only scored entries that fit the current gender are kept; any gender other than "male"
		// or "female" keeps none.
		if(result > 0) { 
			if(refMan.genderManager().getGender() == "female" && !refMan.genderManager().isObjectMale(resOb.val))
				resultArray.push(resOb);
			else if(refMan.genderManager().getGender() == "male" && !refMan.genderManager().isObjectFemale(resOb.val))
				resultArray.push(resOb);
		}
	}
}
