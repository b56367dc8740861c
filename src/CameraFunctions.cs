using UnityEngine;
using System.Collections;

// Animated camera moves on "Body": flies the orbit camera and the body from the from-values to the target values.
[System.Serializable]
public class CameraFunctions : MonoBehaviour
{
	public bool animating = false;
	public string animationID = string.Empty;
	public float animationStartTime;
	public float animationDuration;
	public float defaultDuration = 1.0f;
	public bool gainPerspective = false;

	public float aniX;
	public float aniY;
	public float aniDistance;
	public Vector3 aniPivotPosition;
	public Vector3 zoomBodyPosition;

	public float fromX;
	public float fromY;
	public float fromDistance;
	public Vector3 fromPivotPosition;
	public Vector3 fromBodyPosition;
	public Quaternion fromBodyRotation;

	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	// one step of the move, started every FixedUpdate by Main_VB while animating
	public virtual IEnumerator animateCamera() {
		if (!animating) yield break;
		ObjectInspectionCamera orbit = refMan.objectInspectionCamera();
		mainInterface main = refMan.main_VB();
		float t = (animationDuration > 0) ? Mathf.Clamp((Time.time - animationStartTime) / animationDuration, 0, 1) : 1;
		float smooth = t * t * (3 - 2 * t);
		orbit.x = Mathf.Lerp(fromX, aniX, smooth);
		orbit.y = Mathf.Lerp(fromY, aniY, smooth);
		orbit.distance = Mathf.Lerp(fromDistance, Mathf.Clamp(aniDistance, orbit.distanceMin, orbit.distanceMax), smooth);
		orbit.pivotPosition = Vector3.Lerp(fromPivotPosition, aniPivotPosition, smooth);
		main.getFullBody().transform.position = Vector3.Lerp(fromBodyPosition, zoomBodyPosition, smooth);
		main.getFullBody().transform.rotation = Quaternion.Slerp(fromBodyRotation, main.getInitBodyRotation(), smooth);
		orbit.updateCamera();
		if (t >= 1) animating = false;
	}
}
