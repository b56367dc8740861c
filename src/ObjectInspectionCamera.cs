using UnityEngine;

// Orbit camera on "Main Camera": turns around pivotPosition at distance, following drags on the body.
[System.Serializable]
public class ObjectInspectionCamera : MonoBehaviour
{
	public float x;
	public float y;
	public float initX = 0;
	public float initY = 0;
	public float distance = 20;
	public float distanceMin = 2;
	public float distanceMax = 30;
	public float xSpeed = .3f;
	public float ySpeed = .3f;
	public float yMinLimit = -90;
	public float yMaxLimit = 90;
	public Vector3 pivotPosition = Vector3.zero;
	public float xRotationTotal = 0;
	public float yRotationTotal = 0;

	private ReferenceManager refMan;
	private bool dragging = false;
	private Vector3 lastMousePosition;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
		x = initX;
		y = initY;
		updateCamera();
	}

	// one orbit step, from Main_VB.LateUpdate: a one-finger drag that began on the body turns the camera
	public virtual void myUpdate() {
		mainInterface main = refMan.main_VB();
		bool orbiting = Input.GetMouseButton(0) && main.getIsMouseDown() && !main.getMouseClickOverGUI() && main.getNavigation() &&
			!main.getSpaceDown() && !main.getMiddleMouseDown() && Input.touchCount < 2 && !refMan.guiMenu().DrawActive();
		if (orbiting) {
			// the drag counts from where the finger went down
			Vector3 from = dragging ? lastMousePosition : new Vector3(main.getClickX(), main.getClickY(), 0);
			float dx = (Input.mousePosition.x - from.x) * xSpeed;
			float dy = (Input.mousePosition.y - from.y) * ySpeed;
			x += dx;
			if (y > 180) y -= 360; // the view from below (270) turns on from -90
			y = Mathf.Clamp(y - dy, yMinLimit, yMaxLimit);
			xRotationTotal += Mathf.Abs(dx);
			yRotationTotal += Mathf.Abs(dy);
			lastMousePosition = Input.mousePosition;
		}
		dragging = orbiting;
		// a finger held on the on-screen joystick moves the body the way it is pushed, faster the further from where it went down
		GUIFunctions guiFunctions = refMan.guiFunctions();
		if (guiFunctions.joystickClicked && Input.GetMouseButton(0) && main.getJoystickEnabled()) {
			Vector3 push = Input.mousePosition - guiFunctions.initJoystickClick;
			guiFunctions.dragBody(push.x * main.getDragBodySpeed() / 50, push.y * main.getDragBodySpeed() / 50);
		}
		updateCamera();
	}

	public virtual void updateCamera() {
		distance = Mathf.Clamp(distance, distanceMin, distanceMax);
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		transform.rotation = rotation;
		transform.position = rotation * new Vector3(0, 0, -distance) + pivotPosition;
	}

	public virtual void setCameraView(float vertical, float horizontal) {
		y = vertical;
		x = horizontal;
		updateCamera();
	}
}
