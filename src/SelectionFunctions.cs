using UnityEngine;
using System.Collections;

// Selection of structures on "Body": a tap selects the structure under it (or, in multiple select, adds it),
// a tap on a selected structure deselects it, a tap on empty space deselects all. Selected structures are tinted.
[System.Serializable]
public class SelectionFunctions : MonoBehaviour
{
	public UnityScript.Lang.Array selectedObjects = new UnityScript.Lang.Array();
	public GameObject lastSelectedObject;
	public bool selectionOverride = false;
	public Color selectionColor = new Color(1f, .75f, .2f);

	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	// selects what the last tap hit (KeyboardMouseFunctions.currentKey)
	public virtual void selectEvent() {
		Vector3 key = refMan.keyboardMouseFunctions().currentKey;
		GameObject obj = (refMan.xmlFunctions().extraColorHash[key] ?? refMan.main_VB().getColorHash()[key]) as GameObject;
		bool multiple = refMan.main_VB().getShiftDown();
		if (obj == null) {
			if (!multiple) deselectAll(string.Empty);
		} else if (refMan.utilityFunctions().isObjectSelected(obj)) {
			// a double tap keeps its structure selected
			if (!selectionOverride) deselectObject(obj);
		} else {
			if (!multiple) deselectAll(string.Empty);
			selectObject(obj);
		}
	}

	public virtual void selectObject(GameObject obj) {
		selectedObjects.push(obj);
		tint(obj, true);
		setLastSelectedObject(obj, string.Empty);
	}

	public virtual void selectObjectByID(string id) {
		GameObject obj = (refMan.xmlFunctions().gameobjectIDHash[id] ?? refMan.xmlFunctions().extraGameobjectIDHash[id]) as GameObject;
		if (obj == null) return;
		deselectAll(string.Empty);
		selectObject(obj);
	}

	// selects a whole group (P with a double tap): its structures, the group as last selected object
	public virtual void selectParent(Transform parent) {
		deselectAll(string.Empty);
		foreach (Renderer r in parent.GetComponentsInChildren<Renderer>()) {
			selectedObjects.push(r.gameObject);
			tint(r.gameObject, true);
		}
		setLastSelectedObject(parent.gameObject, string.Empty);
	}

	// the content box follows the selection, unless the caller says not to ("doNotUpdateContentBox")
	public virtual void setLastSelectedObject(GameObject obj, string mode) {
		lastSelectedObject = obj;
		if (mode != "doNotUpdateContentBox" && refMan.contentBox() != null) refMan.contentBox().OnSelectObject(obj);
	}

	public virtual void deselectObject(GameObject obj) {
		tint(obj, false);
		for (int i = selectedObjects.length - 1; i >= 0; i--)
			if (selectedObjects[i] as GameObject == obj) selectedObjects.RemoveAt(i);
		setLastSelectedObject((selectedObjects.length > 0) ? selectedObjects[selectedObjects.length - 1] as GameObject : null, string.Empty);
	}

	public virtual void deselectAll(string inValue) {
		for (int i = 0; i < selectedObjects.length; i++)
			if (selectedObjects[i] as GameObject != null) tint(selectedObjects[i] as GameObject, false);
		selectedObjects = new UnityScript.Lang.Array();
		setLastSelectedObject(null, string.Empty);
	}

	// selection colour on, or the original colour back, keeping each material's transparency
	private void tint(GameObject obj, bool selected) {
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true)) {
			foreach (Material m in r.materials) {
				Color c = selected ? selectionColor : m.GetColor("_OrigColor");
				c.a = m.color.a;
				m.color = c;
			}
		}
	}
}
