/*
 * Handles two-finger touch gestures each frame for the 3D view. A two-finger tap cycles the
 * visibility of the last selected object. Two fingers moving in the same direction pan through the
 * keyboard-mouse drag routine, and fingers moving apart, or either finger moving fast enough, zoom
 * by changing the inspection camera's distance. Nothing runs while the camera is animating or
 * while guiMenu.checkTouch(false) returns true. Awake must fill the component references first,
 * taking them from this object, "Main Camera" and "RefMan".
 */
using UnityEngine;

public class mobileControlFunctions : MonoBehaviour {
	
	bool isZooming;
	bool isPanning;
	
	ObjectInspectionCamera objectInspectionScript;
	
	SelectionFunctions selectionFunctionsReference;
	GUIFunctions guiFunctionsReference;
	VisibilityFunctions visibilityFunctionsReference;
	UtilityFunctions utilityFunctionsReference;
	CameraFunctions cameraFunctionsReference;
	KeyboardMouseFunctions keyboardMouseFunctionsReference;
	
	
	/// <summary>
	/// Finger spacing in pixels on the previous zoom frame; the change from it sets each zoom step.
	/// </summary>
	float prevZoomDist;
	float zoomDist;
	float zoomFactor;
	
	/// <summary>
	/// Highest touch count since every finger was last lifted; it only grows until the count drops
	/// to zero.
	/// </summary>
	public int totalTouches;
	
	GameObject hitObject;
	RaycastHit hit;
	RaycastHit joyHit;
	
	Vector3 touch1;
	Vector3 touch2;
	Touch t1;
	Touch t2;
	Touch t3;
	Touch t4;
	
	string currentState;
	
	bool isDragging;
	float touchDistance;
	float lastTouchDistance;
	/// <summary>
	/// Set on the first pan frame so the click vector is seeded only once per gesture.
	/// </summary>
	bool twoFingerPan;
	
	ReferenceManager refMan;	
	
	public void Awake () {
		GameObject go = null;
		
		go = GameObject.Find("Main Camera");
		objectInspectionScript = (ObjectInspectionCamera) go.GetComponent("ObjectInspectionCamera");	
		
		selectionFunctionsReference = (SelectionFunctions) GetComponent("SelectionFunctions");
		guiFunctionsReference = (GUIFunctions) GetComponent("GUIFunctions");
		visibilityFunctionsReference = (VisibilityFunctions) GetComponent("VisibilityFunctions");
		utilityFunctionsReference = (UtilityFunctions) GetComponent("UtilityFunctions");
		cameraFunctionsReference = (CameraFunctions) GetComponent("CameraFunctions");
		keyboardMouseFunctionsReference = (KeyboardMouseFunctions) GetComponent("KeyboardMouseFunctions");
		refMan = (ReferenceManager) GameObject.Find("RefMan").GetComponent("ReferenceManager");
		lastTouchDistance = -9999;
	}

	public void Update () {
		
		if(!cameraFunctionsReference.animating) {
			
			//Multitouch Functions Here:
			//******************** MULTITOUCH **************************
			if(!refMan.guiMenu().checkTouch(false)) {
				
				// Example: three fingers down and then one lifted leaves totalTouches at 3, so
				// two-finger gestures stay blocked until all fingers lift.
				if(Input.touchCount == 0) totalTouches = 0;
				if(totalTouches < Input.touchCount) totalTouches = Input.touchCount;
				
				// With no fingers or more than two, all gesture flags are cleared.
				if(Input.touchCount == 0 || Input.touchCount > 2) {
					isZooming = false;
					isPanning = false;
					twoFingerPan = false;
				}
				
				if(Input.touchCount == 2 && totalTouches < 3) {
					
					
					t1 = Input.touches[0];
					t2 = Input.touches[1];
					// two fingers down: a one-finger turn before them doesn't stop the gesture
					if(t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began) objectInspectionScript.xRotationTotal = objectInspectionScript.yRotationTotal = 0;
					// if both touches end together and no gesture is in progress
					if(t1.phase == TouchPhase.Ended && t2.phase == TouchPhase.Ended && !isZooming && !isPanning)
					{
						// The state is read from the last selected object's renderer: disabled
						// means hidden, a first material using the transparent shader means
						// transparent, and anything else means solid. An object without a renderer
						// is checked through findRendererInGroup, and no selection, or no renderer
						// found, counts as hidden.
						currentState = "";
						
						if(selectionFunctionsReference.lastSelectedObject != null) if(selectionFunctionsReference.lastSelectedObject.transform.renderer != null) if(!selectionFunctionsReference.lastSelectedObject.transform.renderer.enabled) currentState = "hidden"; else if(selectionFunctionsReference.lastSelectedObject.transform.renderer.materials[0].shader==refMan.main_VB().getTransSecretShader()) currentState = "transparent"; else currentState = "solid"; else {
			
							GameObject returnObj = null;
							returnObj = utilityFunctionsReference.findRendererInGroup(selectionFunctionsReference.lastSelectedObject);
		
							if(returnObj != null) if(!returnObj.transform.renderer.enabled) currentState = "hidden"; else if(returnObj.transform.renderer.materials[0].shader==refMan.main_VB().getTransSecretShader()) currentState = "transparent"; else currentState = "solid"; else currentState = "hidden";
						} else currentState = "hidden";
						
						// Each tap moves one step round a cycle: solid to transparent, transparent
						// to hidden, hidden to solid.
						switch(currentState) {
							case "hidden":
								guiFunctionsReference.solidSelectedObjects();
								break;
							case "transparent":
								guiFunctionsReference.hideSelectedObjects();
								break;
							case "solid":
								guiFunctionsReference.transparentSelectedObjects();
								break;
							default:
								break;
						}
					}
					
					// Rotation totals are reset to 0 when a finger begins, so any one-finger
					// rotation above 0.1 afterwards blocks pan and zoom. Scrolling in the menu
					// blocks them too.
					if(objectInspectionScript.xRotationTotal <= 0.1f && objectInspectionScript.yRotationTotal <= 0.1f && totalTouches < 3 && !refMan.guiMenu().isInScrollView()) {
						if(isZooming && Input.touchCount < 2) {
							isZooming = false;
							isPanning = false;
						} else {
							
							touchDistance = Vector2.Distance(t1.position, t2.position);
							
							// A zero delta counts as neither right nor up.
							bool t1MovesRight = t1.deltaPosition.x > 0;
							bool t1MovesUp = t1.deltaPosition.y > 0;
							bool t2MovesRight = t2.deltaPosition.x > 0;
							bool t2MovesUp = t2.deltaPosition.y > 0;
														
							// Pan needs both fingers moved, with matching signs on both axes, and
							// deviceType stored as 0; deltas (3,1) and (5,2) qualify.
							if((t1MovesRight==t2MovesRight && t1MovesUp==t2MovesUp) && t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved && PlayerPrefs.GetInt("deviceType")==0)
							{
								Debug.Log("WE'RE PANNING!");
								isPanning = true;
								
								// On the first pan frame, firstDrag is set and the click vector is
								// taken from the mouse position at the near clip plane, which the
								// drag routine then starts from.
								if(!twoFingerPan) {
									keyboardMouseFunctionsReference.firstDrag = true;
									refMan.main_VB().setClickVector(refMan.main_VB().getMainCameraObj().camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, refMan.main_VB().getMainCameraObj().camera.nearClipPlane)));
									twoFingerPan = true;
								}
								
								if(!cameraFunctionsReference.animating) {
									keyboardMouseFunctionsReference.customMouseDrag();	
								} else {
									refMan.main_VB().setClickVector(refMan.main_VB().getMainCameraObj().camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, refMan.main_VB().getMainCameraObj().camera.nearClipPlane)));
								}
								
							}else if(((t1MovesRight!=t2MovesRight || t1MovesUp!=t2MovesUp) && (t1.phase==TouchPhase.Moved || t2.phase==TouchPhase.Moved))
								|| (t1.phase==TouchPhase.Moved && t1.deltaPosition.sqrMagnitude > 2 || t2.phase==TouchPhase.Moved && t2.deltaPosition.sqrMagnitude > 2)) {
								
								// Zoom is chosen when the fingers differ in direction on either
								// axis and at least one moved, or when a moving finger's squared
								// delta is above 2: a delta of (1,1) gives 2 and does not count,
								// while (2,0) gives 4 and does.
								Debug.Log("WE'RE ZOOMING! "+t1.deltaPosition.sqrMagnitude+", "+t2.deltaPosition.sqrMagnitude);
								
								touch1 = t1.position;
								touch2 = t2.position;
								
								// Seeding prevZoomDist with the current spacing makes the first
								// zoom frame's step zero, so the camera does not jump.
								if(!isZooming) {
									prevZoomDist = Mathf.Sqrt(Mathf.Pow(touch1.x - touch2.x, 2) + Mathf.Pow(touch1.y - touch2.y, 2));
									isZooming = true;
								}
								
								zoomDist = Mathf.Sqrt(Mathf.Pow(touch1.x - touch2.x, 2) + Mathf.Pow(touch1.y - touch2.y, 2));
								
								// Steps shrink as the camera gets closer, but the factor never
								// falls below 0.25, so zooming still works near the minimum.
								zoomFactor = objectInspectionScript.distance/objectInspectionScript.distanceMax;
								if(zoomFactor<0.25f) zoomFactor = 0.25f;
								
								float newDist;
								// Example: spacing grows from 200 to 240 pixels with distance 10
								// and a maximum of 40, so the factor is 0.25 and newDist = 10 +
								// (-40/8)*0.25 = 8.75; spreading the fingers moves the camera
								// closer.
								newDist = objectInspectionScript.distance + ((prevZoomDist-zoomDist)/8)*zoomFactor;
								if(newDist < objectInspectionScript.distanceMin) newDist = objectInspectionScript.distanceMin;
								else if(newDist > objectInspectionScript.distanceMax) newDist = objectInspectionScript.distanceMax;
								
								objectInspectionScript.distance = newDist;
								
								// The next frame's step is measured from this frame's spacing.
								prevZoomDist = zoomDist;
							}
							
							lastTouchDistance = touchDistance;
							
							
						}
					} else {
						// Resetting firstDrag lets the next pan start a new drag instead of
						// continuing the old one.
						isZooming = false;
						isPanning = false;
						keyboardMouseFunctionsReference.firstDrag = true;
					}
				}else{
					isZooming = false;
					isPanning = false;
					keyboardMouseFunctionsReference.firstDrag = true;
				}
				
			}
		}
		
	}
	
}
