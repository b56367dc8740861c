using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

// Which body is shown, male or female. The structures of one body only are those marked gender="male" or
// "female" in structures/structures.xml: the other body's are taken out of the scene (inactive), so whatever a
// view shows, it shows that gender's body; the menus list that gender's views.
[System.Serializable]
public class GenderManager : MonoBehaviour
{
	private string gender = "female";
	private List<string> maleIDs = new List<string>();
	private List<string> femaleIDs = new List<string>();

	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load("structures/structures") as TextAsset).text);
		foreach (XmlElement element in doc.SelectNodes("//*[@gender]")) {
			if (element.GetAttribute("gender") == "male") maleIDs.Add(element.GetAttribute("id"));
			else if (element.GetAttribute("gender") == "female") femaleIDs.Add(element.GetAttribute("id"));
		}
	}

	// once the body is in, only this gender's structures are in it
	public virtual IEnumerator Start() {
		yield return StartCoroutine(refMan.systemLoader().loadStreamLvl());
		showGenderStructures();
	}

	public virtual string getGender() {
		return gender;
	}

	// the grid's reproductive picture and the tablet bar's gender toggle follow
	public virtual void setGender(string newGender) {
		gender = newGender;
		showGenderStructures();
		refMan.gridScreen().UpdateGender();
		if (PlayerPrefs.GetInt("deviceType") == 1) refMan.uiBarManager().ChangeGender(gender == "female");
	}

	// the gender button: the male body, whose views the menus now list
	public virtual void switchToMaleViews() {
		setGender("male");
	}

	public virtual void switchToFemaleViews() {
		setGender("female");
	}

	public virtual bool isObjectMale(string id) {
		return maleIDs.Contains(id);
	}

	public virtual bool isObjectFemale(string id) {
		return femaleIDs.Contains(id);
	}

	// this gender's structures put in the scene, the other's taken out (each keeps the state the views gave it)
	private void showGenderStructures() {
		GameObject model = GameObject.Find("component");
		if (model != null) showGenderStructures(model.transform);
	}

	private void showGenderStructures(Transform parent) {
		foreach (Transform child in parent) {
			string id = refMan.utilityFunctions().getID(child.gameObject);
			if (isObjectMale(id)) child.gameObject.SetActive(gender == "male");
			else if (isObjectFemale(id)) child.gameObject.SetActive(gender == "female");
			else showGenderStructures(child);
		}
	}
}
