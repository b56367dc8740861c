using UnityEngine;
using System.Collections;

// Shows, hides, fades and zooms to structures by id on "Body" (an id may name a group: all its structures follow).
[System.Serializable]
public class VisibilityFunctions : MonoBehaviour
{
	public Hashtable addedObjects = new Hashtable();

	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	private GameObject findByID(string id) {
		return (refMan.xmlFunctions().extraGameobjectIDHash[id] ?? refMan.xmlFunctions().gameobjectIDHash[id]) as GameObject;
	}

	private Renderer[] renderersOf(string id) {
		GameObject obj = findByID(id);
		return (obj == null) ? new Renderer[0] : obj.GetComponentsInChildren<Renderer>(true);
	}

	public virtual void showObjectByID(string id) {
		foreach (Renderer r in renderersOf(id)) r.enabled = true;
	}

	public virtual void hideObjectByID(string id) {
		foreach (Renderer r in renderersOf(id)) r.enabled = false;
	}

	public virtual void transparentObjectByID(string id) {
		foreach (Renderer r in renderersOf(id)) {
			r.enabled = true;
			foreach (Material m in r.materials) {
				m.shader = refMan.main_VB().getTransSecretShader();
				Color c = m.color;
				c.a = refMan.main_VB().getTransLevel();
				m.color = c;
			}
			r.transform.tag = "transObject";
		}
	}

	public virtual void hideAllSystems() {
		foreach (Renderer r in GameObject.Find("component").GetComponentsInChildren<Renderer>(true)) r.enabled = false;
	}

	// flies the camera to the structure or group, as a double tap does
	public virtual void zoomObjectByID(string id) {
		GameObject obj = findByID(id);
		if (obj == null) return;
		Bounds bounds = new Bounds();
		bool first = true;
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true)) {
			if (first) bounds = r.bounds; else { bounds.Encapsulate(r.bounds.min); bounds.Encapsulate(r.bounds.max); }
			first = false;
		}
		if (first) return;
		ObjectInspectionCamera orbit = refMan.objectInspectionCamera();
		CameraFunctions cam = refMan.cameraFunctions();
		mainInterface main = refMan.main_VB();
		cam.animationStartTime = Time.time;
		cam.aniX = orbit.x;
		cam.aniY = orbit.y;
		cam.aniPivotPosition = bounds.center;
		cam.aniDistance = orbit.distanceMax * Mathf.Max(bounds.size.x, bounds.size.y) / 6;
		cam.zoomBodyPosition = main.getInitBodyPosition();
		cam.gainPerspective = false;
		cam.fromX = orbit.x;
		cam.fromY = orbit.y;
		cam.fromDistance = orbit.distance;
		cam.fromBodyPosition = main.getFullBody().transform.position;
		cam.fromBodyRotation = main.getFullBody().transform.rotation;
		cam.fromPivotPosition = orbit.pivotPosition;
		cam.animationDuration = cam.defaultDuration;
		cam.animationID = "zoomObject";
		cam.animating = true;
	}
}
