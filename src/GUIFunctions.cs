using UnityEngine;
using System.Collections;

/// <summary>
/// GUI-driven visibility and camera controls. They make objects transparent, hidden, shown or reset
/// together with their exception groups, drag the inspection camera's pivot, and hit-test the
/// joystick and wheel controls. Most methods record a visibility code per object ID in
/// timelineManagerFunctionsReference.visibilityHash.
/// </summary>
[System.Serializable]
public class GUIFunctions : MonoBehaviour {

	/// <summary>
	/// Sibling component references are filled once in Awake. Each must sit on this same
	/// GameObject, except objectInspectionScript, which comes from "Main Camera".
	/// </summary>
	private XMLFunctions xmlFunctionsReference;
	private SelectionFunctions selectionFunctionsReference;
	private ObjectInspectionCamera objectInspectionScript;
	private VisibilityFunctions visibilityFunctionsReference;
	private CameraFunctions cameraFunctionsReference;
	private UtilityFunctions utilityFunctionsReference;
	private KeyboardMouseFunctions keyboardMouseFunctionsReference;
	private TimelineManagerFunctions timelineManagerFunctionsReference;
	/// <summary>
	/// True only while the last joystickCheck raycast hit a collider named "Joystick"; any later
	/// check that misses clears it.
	/// </summary>
	public bool joystickClicked = false;
	/// <summary>
	/// True only while the last wheelCheck raycast hit a collider named "Disc"; any later check
	/// that misses clears it.
	/// </summary>
	public bool wheelClicked = false;
	/// <summary>
	/// Mouse position at the press that hit the joystick. It is in screen space with z 0.
	/// </summary>
	public Vector3 initJoystickClick;
	/// <summary>
	/// Mouse position at the press that hit the wheel. It is in screen space with z 0.
	/// </summary>
	public Vector3 initWheelClick;
	public float initWheelDegrees;

	//obtain reference to reference manager script instance
	private ReferenceManager refMan;

	public void Awake() {
		// "RefMan" and "Main Camera" are found by exact name. If either is missing, Find returns
		// null and the GetComponent call on it throws.
		this.refMan = (ReferenceManager)GameObject.Find("RefMan").GetComponent("ReferenceManager");

		GameObject mainCameraObject = null;

		//find and store reference to the main camera
		mainCameraObject = GameObject.Find("Main Camera");

		//store reference to XMLFunctions script instance
		this.xmlFunctionsReference = (XMLFunctions)this.GetComponent("XMLFunctions");
		//store reference to SelectionFunctions script instance
		this.selectionFunctionsReference = (SelectionFunctions)this.GetComponent("SelectionFunctions");
		//store reference to ObjectInspectionCamera script instance
		this.objectInspectionScript = (ObjectInspectionCamera)mainCameraObject.GetComponent("ObjectInspectionCamera");
		//store reference to VisibilityFunctions script instance
		this.visibilityFunctionsReference = (VisibilityFunctions)this.GetComponent("VisibilityFunctions");
		//store reference to CameraFunctions script instance
		this.cameraFunctionsReference = (CameraFunctions)this.GetComponent("CameraFunctions");
		//store reference to UtilityFunctions script instance
		this.utilityFunctionsReference = (UtilityFunctions)this.GetComponent("UtilityFunctions");
		//store reference to KeyboardMouseFunctions script instance
		this.keyboardMouseFunctionsReference = (KeyboardMouseFunctions)this.GetComponent("KeyboardMouseFunctions");
		//store reference to TimelineManagerFunctions script instance
		this.timelineManagerFunctionsReference = (TimelineManagerFunctions)this.GetComponent("TimelineManagerFunctions");
	}

	/*
	* if objects are selected, transparents all appliances other than the selected one
	* Otherwise, makes everything transparent
	*/
	public void transparentOthers(string inValue) {
		GameObject tempObject = null;
		GameObject exceptionObject = null;
		Renderer tempRenderer;
		Color tempColour;

		//if 1 or more objects are selected
		if (this.selectionFunctionsReference.selectedObjects.length > 0) {

			// Every renderer is reset first. The exception passes further down run afterwards, so
			// their showObjectByID calls override what this pass set. Renderers that fail the
			// colour test are enabled and made solid here, so this pass can un-hide them.
			for (int renderResetIndex = 0; renderResetIndex < this.refMan.main_VB().getAllRenderers().Length; renderResetIndex++) {
				tempRenderer = (Renderer)this.refMan.main_VB().getAllRenderers()[renderResetIndex];

				tempColour = tempRenderer.material.GetColor("_OrigColor");
				// Copying the current alpha into the original colour makes the equality test below
				// compare RGB only. E.g. _OrigColor (0.2, 0.4, 0.6, 1) and a current colour of
				// (0.2, 0.4, 0.6, 0.3) become equal, while a current colour of (1, 0, 0, 1) does
				// not. Only the first material (renderer.material) is tested, though every
				// material is changed below.
				tempColour.a = tempRenderer.material.color.a;

				//if the object is a transparent object
				if (tempRenderer.material.color == tempColour) {
					//only set visibility to transparency if it was previously visible to allow proper 'undos'
					if (tempRenderer.enabled) {
						// Visibility codes written in this file are 0 for solid and shown, 1 for
						// transparent and 2 for hidden. Only renderers that are currently enabled
						// get the 1, so a hidden object keeps both its earlier entry and its
						// hidden state.
						this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempRenderer.gameObject)] = 1;
						for (int m = 0; m < tempRenderer.materials.Length; m++) {
							//changes all shaders of a GameObject to be transparent
							tempRenderer.materials[m].shader = this.refMan.main_VB().getTransSecretShader();
							//gets transparency level to make the transparent objects
							float tempTransLevel1 = this.refMan.main_VB().getTransLevel();
							//changes transparency of GameObject
							Color tempColour1 = tempRenderer.materials[m].color;
							// Only alpha changes and RGB is kept, so this renderer still passes
							// the colour test on the next call.
							tempColour1.a = tempTransLevel1;
							tempRenderer.materials[m].color = tempColour1;
						}

						//set tag to transparent object
						tempRenderer.transform.tag = "transObject";
					}
				}
				//if object is not a transparent object
				else {
					//enable object's renderer
					tempRenderer.enabled = true;
					for (int n = 0; n < tempRenderer.materials.Length; n++) {
						//set shader to the one in shaderHash, which contains original shaders
						if (this.xmlFunctionsReference.extraShaderHash.ContainsKey(tempRenderer.materials[n].name)) {
							// extraShaderHash is checked first, so for a material name found in
							// both tables the extra shader wins. Lookups are by material name, so
							// materials sharing a name get the same shader.
							tempRenderer.materials[n].shader = (Shader)this.xmlFunctionsReference.extraShaderHash[tempRenderer.materials[n].name];
						}
						else {
							tempRenderer.materials[n].shader = (Shader)this.xmlFunctionsReference.shaderHash[tempRenderer.materials[n].name];
						}

						//set transparency to 1
						int tempTransLevel2 = 1;
						// The int 1 becomes alpha 1.0, fully opaque; RGB is left as it was.
						Color tempColour2 = tempRenderer.materials[n].color;
						tempColour2.a = tempTransLevel2;
						tempRenderer.materials[n].color = tempColour2;
					}
					//set visiblity of object in timeline
					this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempRenderer.gameObject)] = 0;
					//set object's tag to a normal object
					tempRenderer.transform.tag = "solidObject";
				}
			}


			//go through all selected objects
			for (int i = 0; i < this.selectionFunctionsReference.selectedObjects.length; i++) {
				//get game object from selection array
				tempObject = (GameObject)this.selectionFunctionsReference.selectedObjects[i];
				// These counters are shared by the four exception loops below, and each loop
				// resets them at its start.
				int exceptionCounter = 0;
				int exceptionCounter2 = 0;
				int exceptionCounter3 = 0;

				//go through all exception objects
				for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjects().Count; exceptionCounter++) {
					//assign exceptionObject to current exception object
					exceptionObject = this.refMan.main_VB().getExceptionObjects()[exceptionCounter];

					//if the parent is an exception object
					if (tempObject.transform.parent == exceptionObject.transform) {
						//show the object by calling the global function
						this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
					}
				}

				//go through all extra exception objects
				for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjects.Count; exceptionCounter++) {
					//assign exceptionObject to current exception object
					exceptionObject = this.xmlFunctionsReference.extraExceptionObjects[exceptionCounter];

					//if the parent is an exception object
					if (tempObject.transform.parent == exceptionObject.transform) {
						//show the object by calling the global function
						this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
					}
				}

				// Each exception list is checked on its own. An object in several lists shows the
				// members of each of them, so a member can be shown more than once.
				ExceptionList currentExceptionList = null;

				//loop through all exception lists
				for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjectLists().Count; exceptionCounter++) {
					//assign current exceptionList to currently selected exception list
					currentExceptionList = this.refMan.main_VB().getExceptionObjectLists()[exceptionCounter];
					//loop through all objects in exception list
					for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
						//if current GameObject matches the object in the exception list
						if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
							//go through all objects in exception list again
							for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
								//show visibility for all exception objects
								this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
							}
						}
					}
				}

				//initialize exception list
				currentExceptionList = new ExceptionList();

				//loop through all extra exception lists
				for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjectLists.Count; exceptionCounter++) {
					//assign current exceptionList to currently selected exception list
					currentExceptionList = this.xmlFunctionsReference.extraExceptionObjectLists[exceptionCounter];
					//loop through all objects in exception list
					for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
						//if current GameObject matches the object in the exception list
						if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
							//go through all objects in exception list again
							for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
								//show visibility for all exception objects
								this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
							}
						}
					}
				}
			}
		}
		//if no objects are selected, make all objects transparent
		else {
			// With nothing selected, every renderer, hidden or not, gets the transparent shader
			// and code 1. renderer.enabled is not touched, so a hidden object stays hidden while
			// its entry says 1.
			for (int renderIndex = 0; renderIndex < this.refMan.main_VB().getAllRenderers().Length; renderIndex++) {
				tempRenderer = (Renderer)this.refMan.main_VB().getAllRenderers()[renderIndex];
				this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempRenderer.gameObject)] = 1;
				for (int o = 0; o < tempRenderer.materials.Length; o++) {
					//changes all shaders of a GameObject to be transparent
					tempRenderer.materials[o].shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel3 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour3 = tempRenderer.materials[o].color;
					tempColour3.a = tempTransLevel3;
					tempRenderer.materials[o].color = tempColour3;
				}
				//set tag to transparent object
				tempRenderer.transform.tag = "transObject";
			}
		}
	}

	/*
	* if objects are selected, disables all appliances other than the selected one
	* Otherwise, do nothing
	*/
	public bool hideOthers(string inValue) {
		GameObject tempObject = null;
		GameObject exceptionObject = null;
		Renderer tempRenderer;
		Color tempColour;

		//if objects are selected
		if (this.selectionFunctionsReference.selectedObjects.length > 0) {

			for (int renderResetIndex = 0; renderResetIndex < this.refMan.main_VB().getAllRenderers().Length; renderResetIndex++) {
				tempRenderer = (Renderer)this.refMan.main_VB().getAllRenderers()[renderResetIndex];

				tempColour = tempRenderer.material.GetColor("_OrigColor");
				// Same RGB-only test as in transparentOthers. Alpha is copied over, so only the
				// colour channels decide the branch.
				tempColour.a = tempRenderer.material.color.a;

				//if the object is a transparent object
				if (tempRenderer.material.color == tempColour) {
					//set visibility because it is a transparent object and is already visible
					if (tempRenderer.enabled) this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempRenderer.gameObject)] = 2;
					// The renderer is disabled whether or not it was enabled, but code 2 is only
					// written when it was. An already hidden object therefore keeps its earlier
					// entry.
					tempRenderer.enabled = false;
					// Hidden objects are tagged solidObject so that a disabled object is never
					// left tagged transObject.
					tempRenderer.transform.tag = "solidObject";
				}
				//if object is not a transparent object
				else {
					//enable object's renderer
					tempRenderer.enabled = true;
					// Same solid restore as in transparentOthers: original shader looked up by
					// material name, then alpha set to 1 on every material.
					for (int n = 0; n < tempRenderer.materials.Length; n++) {
						//set shader to the one in shaderHash, which contains original shaders
						if (this.xmlFunctionsReference.extraShaderHash.ContainsKey(tempRenderer.materials[n].name)) {
							tempRenderer.materials[n].shader = (Shader)this.xmlFunctionsReference.extraShaderHash[tempRenderer.materials[n].name];
						}
						else {
							tempRenderer.materials[n].shader = (Shader)this.xmlFunctionsReference.shaderHash[tempRenderer.materials[n].name];
						}

						//set transparency to 1
						int tempTransLevel2 = 1;
						Color tempColour2 = tempRenderer.materials[n].color;
						tempColour2.a = tempTransLevel2;
						tempRenderer.materials[n].color = tempColour2;
					}
					//set visiblity of object in timelin
					this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempRenderer.gameObject)] = 0;
					//set object's tag to a normal object
					tempRenderer.transform.tag = "solidObject";
				}
			}

			//go through all selected objects
			for (int i = 0; i < this.selectionFunctionsReference.selectedObjects.length; i++) {
				//get game object from selection array
				tempObject = (GameObject)this.selectionFunctionsReference.selectedObjects[i];
				int exceptionCounter = 0;
				int exceptionCounter2 = 0;
				int exceptionCounter3 = 0;

				//go through all exception objects
				for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjects().Count; exceptionCounter++) {
					//assign exceptionObject to current exception object
					exceptionObject = this.refMan.main_VB().getExceptionObjects()[exceptionCounter];

					//if the parent is an exception object
					if (tempObject.transform.parent == exceptionObject.transform) {
						//show the object by calling the global function
						this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
					}
				}

				//go through all extra exception objects
				for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjects.Count; exceptionCounter++) {
					//assign exceptionObject to current exception object
					exceptionObject = this.xmlFunctionsReference.extraExceptionObjects[exceptionCounter];

					//if the parent is an exception object
					if (tempObject.transform.parent == exceptionObject.transform) {
						//show the object by calling the global function
						this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
					}
				}

				ExceptionList currentExceptionList = null;

				//loop through all exception lists
				for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjectLists().Count; exceptionCounter++) {
					//assign current exceptionList to currently selected exception list
					currentExceptionList = this.refMan.main_VB().getExceptionObjectLists()[exceptionCounter];
					//loop through all objects in exception list
					for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
						//if current GameObject matches the object in the exception list
						if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
							//go through all objects in exception list again
							for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
								//show visibility for all exception objects
								this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
							}
						}
					}
				}

				//initialize exception list
				currentExceptionList = new ExceptionList();

				//loop through all extra exception lists
				for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjectLists.Count; exceptionCounter++) {
					//assign current exceptionList to currently selected exception list
					currentExceptionList = this.xmlFunctionsReference.extraExceptionObjectLists[exceptionCounter];
					//loop through all objects in exception list
					for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
						//if current GameObject matches the object in the exception list
						if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
							//go through all objects in exception list again
							for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
								//show visibility for all exception objects
								this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
							}
						}
					}
				}


				//if selected object is transparent
				if (this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] != null) {
					//set shader back to transparent so the object is visible
					(this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] as Material).shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel1 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour1 = (this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] as Material).color;
					// The stored material from transparentHash is made transparent again after the
					// reset pass made it solid. extraTransparentHash is only consulted when
					// transparentHash has no entry for the ID. Both are Hashtables keyed by getID,
					// and a missing key reads as null, which is what these checks rely on.
					tempColour1.a = tempTransLevel1;
					(this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] as Material).color = tempColour1;
				}
				//else if the selected object is an extra transparent object
				else if (this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] != null) {
					//set shader back to transparent so the object is visible
					(this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] as Material).shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel2 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour2 = (this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] as Material).color;
					// Same restore for an ID found only in extraTransparentHash.
					tempColour2.a = tempTransLevel2;
					(this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(this.selectionFunctionsReference.selectedObjects[i] as GameObject)] as Material).color = tempColour2;
				}
			}
		}
		// Returns whether anything was selected; false means this call changed nothing.
		return this.selectionFunctionsReference.selectedObjects.length > 0;
	}

	/*
	* Shows all objects of the current view
	*/
	public void showAllActive(string inValue) {
		// Order matters here. The current view is reset first, then transparent materials are
		// reapplied, then objects disabled at the current frame are hidden, and the selected
		// objects' exception groups are shown last. Each step overrides the one before it. The
		// disabled step runs only when disabledObjects has an index lastExecutedFrame: length 3
		// with frame 2 runs it, frame 3 skips it.
		GameObject tempObject = null;
		GameObject exceptionObject = null;
		Hashtable addedObjectsStore = null;

		// addedObjects is held here and put back after showAllCurrentView, so whatever that call
		// assigns to it is discarded.
		addedObjectsStore = this.visibilityFunctionsReference.addedObjects;

		//sets everything back to normal with outlines
		this.refMan.quickviewLoader().showAllCurrentView();

		// Restores the same Hashtable reference that was held, not a copy.
		this.visibilityFunctionsReference.addedObjects = addedObjectsStore;

		addedObjectsStore = null;

		//go through all transparent objects
		foreach (DictionaryEntry de in this.refMan.systemLoader().transparentHash) {
			//set shader back to transparent so the object is visible
			(this.refMan.systemLoader().transparentHash[de.Key] as Material).shader = this.refMan.main_VB().getTransSecretShader();
			//gets transparency level to make the transparent objects
			float tempTransLevel1 = this.refMan.main_VB().getTransLevel();
			//changes transparency of GameObject
			Color tempColour1 = (this.refMan.systemLoader().transparentHash[de.Key] as Material).color;
			// Transparent entries are removed from visibilityHash rather than set to 0, so after
			// this method they have no entry at all.
			tempColour1.a = tempTransLevel1;
			(this.refMan.systemLoader().transparentHash[de.Key] as Material).color = tempColour1;
			//remove transparent object from the visibility hash to indicate its state for undo
			this.timelineManagerFunctionsReference.visibilityHash.Remove(de.Key);
		}

		//go through all extra transparent objects
		foreach (DictionaryEntry de in this.refMan.xmlFunctions().extraTransparentHash) {
			//set shader back to transparent so the object is visible
			(this.refMan.xmlFunctions().extraTransparentHash[de.Key] as Material).shader = this.refMan.main_VB().getTransSecretShader();
			//gets transparency level to make the transparent objects
			float tempTransLevel2 = this.refMan.main_VB().getTransLevel();
			//changes transparency of GameObject
			Color tempColour2 = (this.refMan.xmlFunctions().extraTransparentHash[de.Key] as Material).color;
			tempColour2.a = tempTransLevel2;
			(this.refMan.xmlFunctions().extraTransparentHash[de.Key] as Material).color = tempColour2;
			//remove transparent object from the visibility hash to indicate its state for undo
			this.timelineManagerFunctionsReference.visibilityHash.Remove(de.Key);
		}

		//if objects have been disabled at different states
		if (this.timelineManagerFunctionsReference.disabledObjects.length > this.timelineManagerFunctionsReference.lastExecutedFrame) {
			//set local disabledTable to the hashtable of disabled objects for the current state
			Hashtable disabledTable = (Hashtable)this.timelineManagerFunctionsReference.disabledObjects[this.timelineManagerFunctionsReference.lastExecutedFrame];

			//go through the local hashtable and hide the objects that are disabled at the current state
			foreach (string searchKey in disabledTable.Keys) {
				//call global hide function
				this.visibilityFunctionsReference.hideObjectByID("" + searchKey);
				//remove the object from the visibilityHash to indicate its current state for undo
				this.timelineManagerFunctionsReference.visibilityHash.Remove("" + searchKey);
			}
		}

		//go through all selected objects
		for (int i = 0; i < this.selectionFunctionsReference.selectedObjects.length; i++) {
			//get game object from selection array
			tempObject = (GameObject)this.selectionFunctionsReference.selectedObjects[i];
			// With nothing selected this loop does not run and no exception groups are shown.
			int exceptionCounter = 0;
			int exceptionCounter2 = 0;
			int exceptionCounter3 = 0;

			//go through all exception objects
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjects().Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.refMan.main_VB().getExceptionObjects()[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//show the object by calling the global function
					this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			//go through all extra exception objects
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjects.Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.xmlFunctionsReference.extraExceptionObjects[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//show the object by calling the global function
					this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			ExceptionList currentExceptionList = null;

			//loop through all exception lists
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjectLists().Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.refMan.main_VB().getExceptionObjectLists()[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//show visibility for all exception objects
							this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}

			//initialize exception list
			currentExceptionList = new ExceptionList();

			//loop through all extra exception lists
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjectLists.Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.xmlFunctionsReference.extraExceptionObjectLists[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//show visibility for all exception objects
							this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}
		}
	}

	/*
	* shows all objects - called when reset fails, clears the entire scene
	*/
	public void showAll(string inValue) {
		// Unlike showAllActive, this walks every renderer from getAllRenderers rather than the
		// current view. It then applies the same steps in the same order: solid reset, transparent
		// materials reapplied, frame-disabled objects hidden. Passing "initTimeline" as inValue
		// skips the last step.
		Renderer tempRenderer;
		tempRenderer = null;

		//go through all renderers
		for (int renderIndex = 0; renderIndex < this.refMan.main_VB().getAllRenderers().Length; renderIndex++) {
			// Every renderer is enabled and given code 0 here. Transparent entries are later
			// removed again, and frame-disabled objects are hidden again.
			tempRenderer = (Renderer)this.refMan.main_VB().getAllRenderers()[renderIndex];
			//show each object by enabling its renderer
			tempRenderer.enabled = true;
			//fixes appliances so they have outlines (as they did from the start)
			//go through all materials
			for (int s = 0; s < tempRenderer.materials.Length; s++) {
				//set shader to the one in shaderHash, which contains original shaders
				if (this.xmlFunctionsReference.extraShaderHash.ContainsKey(tempRenderer.materials[s].name)) {
					// Same shader precedence as above: extraShaderHash before shaderHash, keyed by
					// material name.
					tempRenderer.materials[s].shader = (Shader)this.xmlFunctionsReference.extraShaderHash[tempRenderer.materials[s].name];
				}
				else {
					tempRenderer.materials[s].shader = (Shader)this.xmlFunctionsReference.shaderHash[tempRenderer.materials[s].name];
				}

				//set transparency to 1
				int tempTransLevel1 = 1;
				Color tempColour1 = tempRenderer.materials[s].color;
				tempColour1.a = tempTransLevel1;
				tempRenderer.materials[s].color = tempColour1;

			}
			//set visibility of objects to visible
			this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempRenderer.gameObject)] = 0;
			//set tag to normal object
			tempRenderer.transform.tag = "solidObject";
		}



		//go through all transparent objects
		foreach (DictionaryEntry de in this.refMan.systemLoader().transparentHash) {
			//set shader back to transparent so the object is visible
			(this.refMan.systemLoader().transparentHash[de.Key] as Material).shader = this.refMan.main_VB().getTransSecretShader();
			//gets transparency level to make the transparent objects
			float tempTransLevel1 = this.refMan.main_VB().getTransLevel();
			//changes transparency of GameObject
			Color tempColour1 = (this.refMan.systemLoader().transparentHash[de.Key] as Material).color;
			// This runs after the solid reset, so the reset's alpha 1 is overwritten with the
			// transparency level for these stored materials.
			tempColour1.a = tempTransLevel1;
			(this.refMan.systemLoader().transparentHash[de.Key] as Material).color = tempColour1;
			//remove transparent object from the visibility hash to indicate its state for undo
			this.timelineManagerFunctionsReference.visibilityHash.Remove(de.Key);
		}

		//go through all extra transparent objects
		foreach (DictionaryEntry de in this.refMan.xmlFunctions().extraTransparentHash) {
			//set shader back to transparent so the object is visible
			(this.refMan.xmlFunctions().extraTransparentHash[de.Key] as Material).shader = this.refMan.main_VB().getTransSecretShader();
			//gets transparency level to make the transparent objects
			float tempTransLevel2 = this.refMan.main_VB().getTransLevel();
			//changes transparency of GameObject
			Color tempColour2 = (this.refMan.xmlFunctions().extraTransparentHash[de.Key] as Material).color;
			// Same for extraTransparentHash. An ID present in both tables is processed by both
			// loops.
			tempColour2.a = tempTransLevel2;
			(this.refMan.xmlFunctions().extraTransparentHash[de.Key] as Material).color = tempColour2;
			//remove transparent object from the visibility hash to indicate its state for undo
			this.timelineManagerFunctionsReference.visibilityHash.Remove(de.Key);
		}

		//if objects have been disabled at different states
		if (inValue != "initTimeline" && this.timelineManagerFunctionsReference.disabledObjects.length > this.timelineManagerFunctionsReference.lastExecutedFrame) {

			//set local disabledTable to the hashtable of disabled objects for the current state
			Hashtable disabledTable = (Hashtable)this.timelineManagerFunctionsReference.disabledObjects[this.timelineManagerFunctionsReference.lastExecutedFrame];

			//go through the local hashtable and hide the objects that are disabled at the current state
			foreach (string searchKey in disabledTable.Keys) {
				//call global hide function
				this.visibilityFunctionsReference.hideObjectByID("" + searchKey);
				//remove the object from the visibilityHash to indicate its current state for undo
				this.timelineManagerFunctionsReference.visibilityHash.Remove("" + searchKey);
			}
		}
	}

	/// <summary>
	/// The camera is reset while the selection is still intact, and only then is the selection
	/// cleared. After that, either the quickviews are reloaded or, in quiz mode, the chosen quiz's
	/// timeline is restarted as a coroutine instead.
	/// </summary>
	public void resetAll(string inValue) {
		//camera back to starting position
		this.resetView(inValue);
		//clear all selected objects
		this.selectionFunctionsReference.deselectAll("placeholder");
		this.timelineManagerFunctionsReference.selectionHash = null;
		// A fresh Hashtable replaces selectionHash rather than clearing it, so anything still
		// holding the old table keeps its old contents.
		this.timelineManagerFunctionsReference.selectionHash = new Hashtable();

		//if not currently in quiz mode, we need to reload the quickviews as well, but only if on complete devices view
		if (!this.refMan.guiMenu().getIsQuizModeActive()) this.refMan.quickviewLoader().reloadCurrentView();
		else StartCoroutine(this.refMan.timelineManager().initTimeline("" + this.refMan.quizManager().chosenQuiz.timelineString));
	}


	/// <summary>
	/// Clears the four rails and animation flags, then executes the camera of the chosen keyframe.
	/// </summary>
	public void resetView(string inValue) {
		//set all controlling variables to false
		this.timelineManagerFunctionsReference.onRails = false;
		this.cameraFunctionsReference.animating = false;
		this.timelineManagerFunctionsReference.blinking = false;
		this.timelineManagerFunctionsReference.fading = false;

		//find the last keyframe that starts at or before the current seek time
		keyframeObject tempKeyframeObj;
		tempKeyframeObj = null;

		// Stays 0 when no keyframe starts at or before seekTime, and also when keyframes is empty.
		// executeKeyframeCamera is called with 0 in both cases.
		int firstCameraFrame = 0;

		for (int i = 0; i < this.timelineManagerFunctionsReference.keyframes.length; i++) {
			tempKeyframeObj = (keyframeObject)this.timelineManagerFunctionsReference.keyframes[i];
			// The loop never stops early and keeps the highest index whose startTime is at or
			// before seekTime. For start times 0, 5 and 10 with seekTime 7 it picks 1. If
			// keyframes are unsorted, the highest matching index wins, not the latest start time.
			if (tempKeyframeObj.startTime <= this.timelineManagerFunctionsReference.seekTime) firstCameraFrame = i;
		}

		//trigger that keyframe
		this.timelineManagerFunctionsReference.executeKeyframeCamera(firstCameraFrame);
	}

	/*
	* hides all selected objects
	* used in quiz mode
	*/
	public void hideSelectedObjects() {
		//declare variables
		GameObject tempObject = null;
		// selectedObjects may hold GameObjects or Transforms. Both branches resolve to a
		// GameObject before the renderer is touched.
		GameObject exceptionObject = null;

		//loop through all selected objects
		for (int i = 0; i < this.selectionFunctionsReference.selectedObjects.length; i++) {

			//check type, if it's a game object it can be used directly
			if (this.selectionFunctionsReference.selectedObjects[i].GetType() == typeof(GameObject)) {
				//get game object from instance stored in selection array
				tempObject = this.selectionFunctionsReference.selectedObjects[i] as GameObject;
			}
			//else the selection array holds a transform
			else {
				//check to see if the transform is valid, if so retrieve the parent GameObject
				if ((this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject != null) {
					//get game object from instance stored in selection array
					tempObject = (this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject;
				}
			}

			//check for valid object
			if (tempObject.renderer != null) {
				//disable renderer so this object isn't visible
				tempObject.renderer.enabled = false;
				//set object's tag to a normal object in case it was previously transparent because we don't want a
				//disabled transparent object to stay in play
				tempObject.tag = "solidObject";
				//store object's visibility state in visibilityHash by object ID
				this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempObject)] = 2;
			}


			// The exception groups here are hidden, mirroring the show pass in
			// showSelectedObjects. A parent that is an exception object is hidden along with its
			// child, and a selected member of an exception list hides every member of that list.
			int exceptionCounter = 0;
			int exceptionCounter2 = 0;
			int exceptionCounter3 = 0;

			//go through all exception objects
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjects().Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.refMan.main_VB().getExceptionObjects()[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//hide the object by calling the global function
					this.visibilityFunctionsReference.hideObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			//go through all extra exception objects
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjects.Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.xmlFunctionsReference.extraExceptionObjects[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//hide the object by calling the global function
					this.visibilityFunctionsReference.hideObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			ExceptionList currentExceptionList = null;

			//loop through all exception lists
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjectLists().Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.refMan.main_VB().getExceptionObjectLists()[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//hide all exception objects
							this.visibilityFunctionsReference.hideObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}

			//initialize exception list
			currentExceptionList = new ExceptionList();

			//loop through all extra exception lists
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjectLists.Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.xmlFunctionsReference.extraExceptionObjectLists[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//hide all exception objects
							this.visibilityFunctionsReference.hideObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}
		}
	}

	/*
	* shows all selected objects
	* used in quiz mode
	*/
	public void showSelectedObjects() {
		//declare variables
		GameObject tempObject = null;
		// Visibility codes written here: 0 for objects found in transparentHash or
		// extraTransparentHash, even though they are shown transparent. Otherwise it is 1 when the
		// first material's alpha is below 1 and 0 when it is 1; e.g. a first-material alpha of 0.5
		// gives 1. Only materials[0] is checked.
		GameObject exceptionObject = null;

		//loop through all selected objects
		for (int i = 0; i < this.selectionFunctionsReference.selectedObjects.length; i++) {

			//check type, if it's a game object it can be used directly
			if (this.selectionFunctionsReference.selectedObjects[i].GetType() == typeof(GameObject)) {
				//get game object from instance stored in selection array
				tempObject = this.selectionFunctionsReference.selectedObjects[i] as GameObject;
			}
			//else the selection array holds a transform
			else {
				//check to see if the transform is valid, if so retrieve the parent GameObject
				if ((this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject != null) {
					//get game object from instance stored in selection array
					tempObject = (this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject;
				}
			}

			//check for valid object
			if (tempObject.renderer != null) {
				//enable object renderer so it's visible
				tempObject.renderer.enabled = true;
				//if object was previously transparent

				if (this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] != null) {
					//set shader back to transparent so the object is visible
					(this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel1 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour1 = (this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color;
					// Only the stored material from the hash is made transparent; other materials
					// on the renderer are left as they are.
					tempColour1.a = tempTransLevel1;
					(this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color = tempColour1;
					//store object's visibility state in visibilityHash by object ID
					this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempObject)] = 0;
				}
				else if (this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] != null) {
					//set shader back to transparent so the object is visible
					(this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel2 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour2 = (this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color;
					tempColour2.a = tempTransLevel2;
					(this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color = tempColour2;
					//store object's visibility state in visibilityHash by object ID
					this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempObject)] = 0;
				}
				//if object is already transparent
				//store object's visibility state in visibilityHash by object ID
				else if (tempObject.renderer.materials[0].color.a < 1) this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempObject)] = 1;
				else this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempObject)] = 0;
			}


			// Exception groups are shown after the object itself, whichever branch its visibility
			// code took.
			int exceptionCounter = 0;
			int exceptionCounter2 = 0;
			int exceptionCounter3 = 0;

			//go through all exception objects
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjects().Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.refMan.main_VB().getExceptionObjects()[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//show the object by calling the global function
					this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			//go through all extra exception objects
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjects.Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.xmlFunctionsReference.extraExceptionObjects[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//show the object by calling the global function
					this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			ExceptionList currentExceptionList = null;

			//loop through all exception lists
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjectLists().Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.refMan.main_VB().getExceptionObjectLists()[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//show visibility for all exception objects
							this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}

			//initialize exception list
			currentExceptionList = new ExceptionList();

			//loop through all extra exception lists
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjectLists.Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.xmlFunctionsReference.extraExceptionObjectLists[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//show visibility for all exception objects
							this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}
		}
	}

	/*
	* makes all selected objects transparent
	* used in quiz mode
	*/
	public void transparentSelectedObjects() {
		//declare variables
		GameObject tempObject = null;
		// The renderer's enabled flag is not changed here. A hidden object gets transparent
		// materials and code 1 but stays hidden.
		GameObject exceptionObject = null;

		//loop through all selected objects
		for (int i = 0; i < this.selectionFunctionsReference.selectedObjects.length; i++) {

			//check type, if it's a GameObject the transparency can be directly accessed
			if (this.selectionFunctionsReference.selectedObjects[i].GetType() == typeof(GameObject)) {
				//get game object from instance stored in selection array
				tempObject = this.selectionFunctionsReference.selectedObjects[i] as GameObject;
			}
			//else the selection array holds a transform
			else {

				//check to see if the transform is valid, if so retrieve the parent GameObject
				if ((this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject != null) {
					//get game object from instance stored in selection array
					tempObject = (this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject;
				}
			}

			//check for valid object
			if (tempObject.renderer != null) {
				// Every material gets the transparent shader, and getTransLevel is read once per
				// material.
				for (int s = 0; s < tempObject.renderer.materials.Length; s++) {
					//changes all shaders of a GameObject to be transparent
					tempObject.renderer.materials[s].shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel1 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour1 = tempObject.renderer.materials[s].color;
					tempColour1.a = tempTransLevel1;
					tempObject.renderer.materials[s].color = tempColour1;
				}
				//set tag to transparent object
				tempObject.tag = "transObject";
				//store object's visibility state in visibilityHash by object ID
				this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempObject)] = 1;
			}



			// Exception groups are made transparent through transparentObjectByID rather than
			// shown.
			int exceptionCounter = 0;
			int exceptionCounter2 = 0;
			int exceptionCounter3 = 0;

			//go through all exception objects
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjects().Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.refMan.main_VB().getExceptionObjects()[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//make the object transparent by calling the global function
					this.visibilityFunctionsReference.transparentObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			//go through all extra exception objects
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjects.Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.xmlFunctionsReference.extraExceptionObjects[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//make the object transparent by calling the global function
					this.visibilityFunctionsReference.transparentObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			ExceptionList currentExceptionList = null;

			//loop through all exception lists
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjectLists().Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.refMan.main_VB().getExceptionObjectLists()[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//make all exception objects transparent
							this.visibilityFunctionsReference.transparentObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}

			//initialize exception list
			currentExceptionList = new ExceptionList();

			//loop through all extra exception lists
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjectLists.Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.xmlFunctionsReference.extraExceptionObjectLists[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//make all exception objects transparent
							this.visibilityFunctionsReference.transparentObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}
		}
	}

	/*
	* makes all selected objects normal/solid
	* used in quiz mode
	*/
	public void solidSelectedObjects() {
		//declare variables
		GameObject tempObject = null;
		// All materials are made solid first. Then any stored material from transparentHash or
		// extraTransparentHash is made transparent again, so such an object ends up partly
		// transparent while its code is 0.
		GameObject exceptionObject = null;

		//loop through all selected objects
		for (int i = 0; i < this.selectionFunctionsReference.selectedObjects.length; i++) {

			//check type, if it's a GameObject the transparency can be directly accessed
			//this is good in the case the object was previously transparent or extraTransparent
			if (this.selectionFunctionsReference.selectedObjects[i].GetType() == typeof(GameObject)) {
				//get game object from instance stored in selection array
				tempObject = this.selectionFunctionsReference.selectedObjects[i] as GameObject;
			}
			//else the selection array holds a transform
			else {

				//check to see if the transform is valid, if so retrieve the parent GameObject
				if ((this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject != null) {
					//get game object from instance stored in selection array
					tempObject = (this.selectionFunctionsReference.selectedObjects[i] as Transform).gameObject;
				}
			}

			//check for valid object
			if (tempObject.renderer != null) {
				//enable the object's renderer to make it visible
				tempObject.renderer.enabled = true;
				//go through all materials
				for (int s = 0; s < tempObject.renderer.materials.Length; s++) {
					//set shader to the one in shaderHash, which contains original shaders
					if (this.xmlFunctionsReference.extraShaderHash.ContainsKey(tempObject.renderer.materials[s].name)) {
						tempObject.renderer.materials[s].shader = (Shader)this.xmlFunctionsReference.extraShaderHash[tempObject.renderer.materials[s].name];
					}
					else {
						tempObject.renderer.materials[s].shader = (Shader)this.xmlFunctionsReference.shaderHash[tempObject.renderer.materials[s].name];
					}

					//set transparency to 1
					int tempTransLevel2 = 1;
					Color tempColour2 = tempObject.renderer.materials[s].color;
					tempColour2.a = tempTransLevel2;
					tempObject.renderer.materials[s].color = tempColour2;
				}
				//set tag to object
				tempObject.tag = "solidObject";


				//The following is so that the op/withdraw extra control applies to extra transparent objects taking presence over normal transparent objects
				//this is good because otherwise an appliance that was previously transparent would be treated as being the transparent version for the opWithdrawExtra control
				//if (the selected object is a transparent object)
				if (this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] != null) {
					//set shader back to transparent
					(this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel1 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour1 = (this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color;
					// Both checks run, unlike the else-if in showSelectedObjects, so an ID found
					// in both tables has both stored materials set transparent.
					tempColour1.a = tempTransLevel1;
					(this.refMan.systemLoader().transparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color = tempColour1;
				}
				//if it is an extra transparent object
				if (this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] != null) {
					//set shader back to transparent
					(this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).shader = this.refMan.main_VB().getTransSecretShader();
					//gets transparency level to make the transparent objects
					float tempTransLevel2 = this.refMan.main_VB().getTransLevel();
					//changes transparency of GameObject
					Color tempColour2 = (this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color;
					tempColour2.a = tempTransLevel2;
					(this.refMan.xmlFunctions().extraTransparentHash[this.utilityFunctionsReference.getID(tempObject)] as Material).color = tempColour2;
				}
				//if the object is being made solid, it means it was current visible, set its visibility to 0, which is visible
				this.timelineManagerFunctionsReference.visibilityHash[this.utilityFunctionsReference.getID(tempObject)] = 0;
			}

			// Exception groups are shown, as in showSelectedObjects.
			int exceptionCounter = 0;
			int exceptionCounter2 = 0;
			int exceptionCounter3 = 0;

			//go through all exception objects
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjects().Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.refMan.main_VB().getExceptionObjects()[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//show the object by calling the global function
					this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			//go through all extra exception objects
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjects.Count; exceptionCounter++) {
				//assign exceptionObject to current exception object
				exceptionObject = this.xmlFunctionsReference.extraExceptionObjects[exceptionCounter];

				//if the parent is an exception object
				if (tempObject.transform.parent == exceptionObject.transform) {
					//show the object by calling the global function
					this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(exceptionObject));
				}
			}

			ExceptionList currentExceptionList = null;

			//loop through all exception lists
			for (exceptionCounter = 0; exceptionCounter < this.refMan.main_VB().getExceptionObjectLists().Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.refMan.main_VB().getExceptionObjectLists()[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//show visibility for all exception objects
							this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}

			//initialize exception list
			currentExceptionList = new ExceptionList();

			//loop through all extra exception lists
			for (exceptionCounter = 0; exceptionCounter < this.xmlFunctionsReference.extraExceptionObjectLists.Count; exceptionCounter++) {
				//assign current exceptionList to currently selected exception list
				currentExceptionList = this.xmlFunctionsReference.extraExceptionObjectLists[exceptionCounter];
				//loop through all objects in exception list
				for (exceptionCounter2 = 0; exceptionCounter2 < currentExceptionList.exceptions.Count; exceptionCounter2++) {
					//if current GameObject matches the object in the exception list
					if (tempObject.transform == currentExceptionList.exceptions[exceptionCounter2].transform) {
						//go through all objects in exception list again
						for (exceptionCounter3 = 0; exceptionCounter3 < currentExceptionList.exceptions.Count; exceptionCounter3++) {
							//show visibility for all exception objects
							this.visibilityFunctionsReference.showObjectByID("" + this.utilityFunctionsReference.getID(currentExceptionList.exceptions[exceptionCounter3]));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// xChange and yChange are screen-space deltas in pixels.
	/// </summary>
	public void dragBody(float xChange, float yChange) {
		Vector3 tempVec1, tempVec2;
		tempVec1 = new Vector3();
		tempVec2 = new Vector3();

		// Deltas are negated so the pivot moves opposite to the drag. Both points lie on the near
		// plane, and subtracting the screen-origin point below leaves only the world vector of the
		// drag itself.
		tempVec1 = this.refMan.main_VB().getMainCameraObj().camera.ScreenToWorldPoint(new Vector3(-xChange, -yChange, this.refMan.main_VB().getMainCameraObj().camera.nearClipPlane));
		tempVec2 = this.refMan.main_VB().getMainCameraObj().camera.ScreenToWorldPoint(new Vector3(0, 0, this.refMan.main_VB().getMainCameraObj().camera.nearClipPlane));

		tempVec1 -= tempVec2;
		// The world offset is measured at near-plane depth. For a perspective camera it is scaled
		// by distance / nearClipPlane so the pivot moves as far as the cursor moved at the pivot's
		// depth. E.g. nearClipPlane 0.3 and distance 6 give a factor of 20, so a 0.01 world shift
		// at the near plane moves the pivot 0.2.
		this.objectInspectionScript.pivotPosition = this.objectInspectionScript.pivotPosition + tempVec1 * this.objectInspectionScript.distance / this.refMan.main_VB().getMainCameraObj().camera.nearClipPlane;
		// updateCamera runs right after the pivot change, so the camera picks up the new pivot
		// within this same call.
		this.objectInspectionScript.updateCamera();

		//performing drag while on rails - the camera can still reset
		if (this.timelineManagerFunctionsReference.onRails) {
			// Dragging while on rails clears the same four flags that resetView clears.
			this.timelineManagerFunctionsReference.onRails = false;
			this.cameraFunctionsReference.animating = false;
			this.timelineManagerFunctionsReference.blinking = false;
			this.timelineManagerFunctionsReference.fading = false;
		}
	}

	public void joystickCheck() {
		// The ray comes from the GUI camera, not the main camera. The closest collider within
		// 10000 units decides, so any other collider in front of "Joystick" makes the check fail.
		Ray ray = this.refMan.main_VB().getGUICamera().camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000)) {
			if (hit.collider.gameObject.name == "Joystick") {
				this.joystickClicked = true;
				// setMouseClickOverGUI(true) is only called on a hit; this method never sets it
				// back to false.
				this.refMan.main_VB().setMouseClickOverGUI(true);
				this.initJoystickClick = Input.mousePosition;
			}
			else {
				this.joystickClicked = false;
			}
		}
		else {
			this.joystickClicked = false;
		}
	}

	public void wheelCheck() {
		// Same test as joystickCheck, against a collider named "Disc".
		Ray ray = this.refMan.main_VB().getGUICamera().camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10000)) {
			if (hit.collider.gameObject.name == "Disc") {
				this.wheelClicked = true;
				// As in joystickCheck, this flag is only ever set to true here.
				this.refMan.main_VB().setMouseClickOverGUI(true);
				this.initWheelClick = Input.mousePosition;
			}
			else {
				this.wheelClicked = false;
			}
		}
		else {
			this.wheelClicked = false;
		}
	}
}
