using UnityEngine;

// Mouse and keyboard state on "Body": which structure is under the pointer, and panning by drag.
[System.Serializable]
public class KeyboardMouseFunctions : MonoBehaviour
{
	public Vector3 currentKey = Vector3.zero;
	public bool keyFocus = true;
	public bool mouseDownOverride = false;
	public bool mouseUpOverride = false;
	public bool firstDrag = true;

	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	// reads the secret colour of the structure under the pointer into currentKey (zero over empty space)
	public virtual bool isMouseOverObject() {
		Camera cam = refMan.main_VB().getMainCameraObj().camera;
		RaycastHit hit;
		currentKey = Vector3.zero;
		if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 10000) && hit.collider.renderer != null && hit.collider.renderer.enabled) {
			Color c = hit.collider.renderer.material.GetColor("_SecretColor");
			currentKey = new Vector3(Mathf.Round(c.r * 255f / 15f) * 15f, Mathf.Round(c.g * 255f / 15f) * 15f, Mathf.Round(c.b * 255f / 15f) * 15f);
			refMan.main_VB().setMouseDownOnBody(true);
			return true;
		}
		return false;
	}

	// moves the body with the pointer since the last step (Main_VB's clickVector), so that it follows the finger
	public virtual void customMouseDrag() {
		mainInterface main = refMan.main_VB();
		Camera cam = main.getMainCameraObj().camera;
		Vector3 current = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cam.nearClipPlane));
		ObjectInspectionCamera orbit = refMan.objectInspectionCamera();
		main.getFullBody().transform.position += (current - main.getClickVector()) * (orbit.distance / cam.nearClipPlane);
		main.setClickVector(cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cam.nearClipPlane)));
	}
}
