using UnityEngine;

// Helpers on "Body" for the model's objects, named "Name~id" under Body/component/<system>/...
[System.Serializable]
public class UtilityFunctions : MonoBehaviour
{
	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	// no object (nothing selected) has no id
	public virtual string getID(GameObject obj) {
		return (obj == null) ? string.Empty : getID(obj.name);
	}

	// the id is what follows the last "~" of a name
	public virtual string getID(string objName) {
		return objName.Substring(objName.LastIndexOf("~") + 1);
	}

	public virtual bool isObjectSelected(GameObject obj) {
		UnityScript.Lang.Array selected = refMan.selectionFunctions().selectedObjects;
		for (int i = 0; i < selected.length; i++) {
			object item = selected[i];
			if (item as GameObject == obj || (item is Transform && (item as Transform).gameObject == obj)) return true;
		}
		return false;
	}

	// the object itself if it has a renderer, else the first object below it that has one
	public virtual GameObject findRendererInGroup(GameObject obj) {
		if (obj == null) return null;
		if (obj.renderer != null) return obj;
		foreach (Transform child in obj.transform) {
			GameObject found = findRendererInGroup(child.gameObject);
			if (found != null) return found;
		}
		return null;
	}

	// how many structures of the system are shown (less than 1: none)
	public virtual int findSystemVisibility(GameObject system) {
		int shown = 0;
		foreach (Renderer r in system.GetComponentsInChildren<Renderer>()) if (r.enabled) shown++;
		return shown;
	}

	// the system (the child of "component") the object belongs to
	public virtual GameObject findSystem(GameObject obj) {
		Transform t = obj.transform;
		while (t.parent != null && t.parent.name != "component") t = t.parent;
		return (t.parent != null) ? t.gameObject : null;
	}
}
