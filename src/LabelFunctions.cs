/*
 * Keeps two sets of screen annotations for scene objects and draws them every GUI frame: labels
 * set around a circle near the middle of the screen, and pins stacked down the right edge with
 * their own labels. The string-argument methods add and remove entries in the two hashtables, and
 * OnGUI reads them. placeLabel and calculateLabelProperties recompute each label's circle
 * position, angle and material colour every frame, using angleBump to push apart labels that would
 * overlap. The requestPinned methods turn each pin's stored colour into a colour-hash key and
 * report the matching object IDs through Application.ExternalCall.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LabelFunctions : MonoBehaviour {
	private XMLFunctions xmlFunctionsReference;
	private UtilityFunctions utilityFunctionsReference;
	private ReferenceManager refMan;
	public bool		drawLabels;
	/// <summary>
	/// label ID parsed to int -&gt; labelStructure; a second label with the same ID replaces the
	/// first
	/// </summary>
	private System.Collections.Hashtable	labelHash;
	private bool	atRest;
	private bool	drawPins;
	private bool	mouseOverPin;
	private System.Object	mouseOverPinID;
	private System.Object	mouseClickPinID;
	private bool	pinClick;
	/// <summary>
	/// size of each pin box in pixels; pinHeight also limits the vertical spread of pins so the
	/// last box stays on screen
	/// </summary>
	private int	pinWidth;
	private int	pinHeight;
	/// <summary>
	/// pin ID parsed to int -&gt; pinStructure; pins' labels live here, not in labelHash, but still
	/// take part in angleBump
	/// </summary>
	private System.Collections.Hashtable	pinHash;
	public LabelFunctions() {
		pinWidth = 10;
		pinHeight = 22;
		labelHash = new System.Collections.Hashtable();
		pinHash = new System.Collections.Hashtable();
	}
	public virtual void Awake() {
		// every other method uses these references, so Awake must have run first
		refMan = (ReferenceManager)GameObject.Find("RefMan").GetComponent("ReferenceManager");
		xmlFunctionsReference = (XMLFunctions)this.GetComponent("XMLFunctions");
		utilityFunctionsReference = (UtilityFunctions)this.GetComponent("UtilityFunctions");
	}
	/// <summary>
	/// Moves circleAngle away from every other label and pin label closer than bumpAmount degrees,
	/// then calls itself on the moved angle until a pass changes nothing. Each comparison uses the
	/// angle as already moved in that pass. Example: input 100 with another label at 95 gives 105
	/// (95 is below, so it goes to 95+10); the next pass at 105 finds no neighbour within 10 and
	/// returns 105.
	/// </summary>
	public virtual float angleBump(float circleAngle, int labelID) {
		int bumpAmount = 10;
		float nangle = circleAngle;
		labelStructure thisLabel;
		foreach(System.Collections.DictionaryEntry de in labelHash) {
			thisLabel = labelHash[de.Key] as labelStructure;
			// the key is a boxed int, so this skips the entry whose ID equals labelID
			if(!object.Equals(de.Key, labelID)) {
				if(Mathf.Abs(thisLabel.circleAngle - nangle) < bumpAmount) {
					if(thisLabel.circleAngle < nangle)
						nangle = thisLabel.circleAngle + bumpAmount;
					else
						nangle = thisLabel.circleAngle - bumpAmount;
				}
			}
		}
		pinStructure thisPin;
		foreach(System.Collections.DictionaryEntry de2 in pinHash) {
			thisPin = pinHash[de2.Key] as pinStructure;
			labelStructure newLabel = thisPin.pinLabel;
			// pins are keyed by pin ID, which is compared against labelID here
			if(!object.Equals(de2.Key, labelID)) {
				if(Mathf.Abs(newLabel.circleAngle - nangle) < bumpAmount) {
					if(newLabel.circleAngle < nangle)
						nangle = newLabel.circleAngle + bumpAmount;
					else
						nangle = newLabel.circleAngle - bumpAmount;
				}
			}
		}
		if(nangle != circleAngle)
			return angleBump(nangle, labelID);
		return circleAngle;
	}
	public virtual void showLabels(string inValue) {
		drawLabels = true;
	}
	public virtual void hideLabels(string inValue) {
		drawLabels = false;
	}
	public virtual void createLabelByID(string inValue) {
		string entityID;
		entityID = inValue;
		GameObject baseObject;
		// IDs in the extra table take priority over the main ID table
		if(xmlFunctionsReference.extraGameobjectIDHash.ContainsKey(entityID))
			baseObject = xmlFunctionsReference.extraGameobjectIDHash[entityID] as GameObject;
		else
			baseObject = xmlFunctionsReference.gameobjectIDHash[entityID] as GameObject;
		// only objects with no children get a label
		if(baseObject.transform.childCount == 0) {
			labelStructure newLabel = new labelStructure(new Vector2(0,0), new Vector2(0,0), baseObject.name, utilityFunctionsReference.getID(baseObject.gameObject), new Color(0,0,0,0), 120, 20, baseObject.gameObject, 0, false);
			labelHash[UnityScript.Lang.UnityBuiltins.parseInt(newLabel.labelID)] = newLabel;
		}
	}
	public virtual void createPinLabelByID(string inValue) {
		string entityID;
		entityID = inValue;
		GameObject baseObject;
		if(xmlFunctionsReference.extraGameobjectIDHash.ContainsKey(entityID))
			baseObject = xmlFunctionsReference.extraGameobjectIDHash[entityID] as GameObject;
		else
			baseObject = xmlFunctionsReference.gameobjectIDHash[entityID] as GameObject;
		if(baseObject.transform.childCount == 0) {
			// same as createLabelByID, except that the last argument is true and label drawing is
			// switched on
			labelStructure newLabel = new labelStructure(new Vector2(0,0), new Vector2(0,0), baseObject.name, utilityFunctionsReference.getID(baseObject.gameObject), new Color(0,0,0,0), 120, 20, baseObject.gameObject, 0, true);
			labelHash[UnityScript.Lang.UnityBuiltins.parseInt(newLabel.labelID)] = newLabel;
			drawLabels = true;
		}
	}
	public virtual void removeLabelByID(string inValue) {
		int labelID;
		labelID = UnityScript.Lang.UnityBuiltins.parseInt(inValue);
		labelHash.Remove(labelID);
	}
	public virtual void removeAllLabels(string inValue) {
		// replacing the table drops every label at once
		labelHash = null;
		labelHash = new System.Collections.Hashtable();
	}
	public virtual void showPins(string inValue) {
		drawPins = true;
	}
	public virtual void hidePins(string inValue) {
		drawPins = false;
	}
	public virtual void createPinByID(string inValue) {
		string entityID;
		entityID = inValue;
		GameObject baseObject;
		if(xmlFunctionsReference.extraGameobjectIDHash.ContainsKey(entityID))
			baseObject = xmlFunctionsReference.extraGameobjectIDHash[entityID] as GameObject;
		else
			baseObject = xmlFunctionsReference.gameobjectIDHash[entityID] as GameObject;
		if(baseObject.transform.childCount == 0) {
			// the label starts 125 px from the right edge, and the pin 25 px from it
			labelStructure newLabel = new labelStructure(new Vector2(Screen.width-125,0), new Vector2(0,0), baseObject.name, utilityFunctionsReference.getID(baseObject.gameObject), new Color(0,0,0,0), 120, 20, baseObject.gameObject, 0, true);
			pinStructure newPin = new pinStructure(new Vector2(Screen.width-25, 0), entityID, newLabel);
			pinHash[UnityScript.Lang.UnityBuiltins.parseInt(newPin.pinID)] = newPin;
			float i = 0;
			pinStructure thisPin;
			// Re-spreads every pin evenly down the screen after each insert, in the hashtable's
			// enumeration order rather than insertion order. Example: 3 pins on a 600 px screen
			// give a span of 600-22-20 = 558, so y = 10, 196 and 382. pinStructure is a class (it
			// is used with "as"), so these writes change the stored pins.
			foreach(System.Collections.DictionaryEntry de in pinHash) {
				thisPin = pinHash[de.Key] as pinStructure;
				thisPin.pinPosition = new Vector2(thisPin.pinPosition.x, 10 + (i / pinHash.Count) * (Screen.height - pinHeight - 20));
				i = i + 1;
			}
			drawPins = true;
		}
	}
	public virtual void createPinByName(string inValue) {
		// the argument is "name|text", e.g. "Cube|Box" finds the object "Cube" and labels it
		// "Box"; "Cube" or "Cube|" falls back to "Cube" as the text
		char delimiter = "|"[0];
		string[] tokens = inValue.Split(delimiter);
		GameObject baseObject;
		baseObject = GameObject.Find(tokens[0]);
		string labelText = tokens.Length > 1 ? tokens[1] : String.Empty;
		if(tokens.Length == 1 || labelText == String.Empty)
			labelText = tokens[0];
		if(baseObject.transform.childCount == 0) {
			labelStructure newLabel = new labelStructure(new Vector2(Screen.width-125,0), new Vector2(0,0), labelText, utilityFunctionsReference.getID(baseObject.gameObject), new Color(0,0,0,0), 120, 20, baseObject.gameObject, 0, true);
			// unlike createPinByID, the pin ID here comes from getID on the found object, not from
			// the argument
			pinStructure newPin = new pinStructure(new Vector2(Screen.width-25, 0), utilityFunctionsReference.getID(baseObject.gameObject), newLabel);
			pinHash[UnityScript.Lang.UnityBuiltins.parseInt(newPin.pinID)] = newPin;
			float i = 0;
			pinStructure thisPin;
			foreach(System.Collections.DictionaryEntry de in pinHash) {
				thisPin = pinHash[de.Key] as pinStructure;
				thisPin.pinPosition = new Vector2(thisPin.pinPosition.x, 10 + (i / pinHash.Count) * (Screen.height - pinHeight - 20));
				i = i + 1;
			}
			drawPins = true;
		}
	}
	public virtual void removePinByID(string inValue) {
		int pinID;
		pinID = UnityScript.Lang.UnityBuiltins.parseInt(inValue);
		pinHash.Remove(pinID);
	}
	public virtual void removeAllPins(string inValue) {
		pinHash = null;
		pinHash = new System.Collections.Hashtable();
	}
	public virtual void requestPinnedObjectByID(string inValue) {
		int pinID;
		pinID = UnityScript.Lang.UnityBuiltins.parseInt(inValue);
		// the colour is the one saved by calculateLabelProperties during the last OnGUI in which
		// this pin was drawn
		pinStructure thisPin = pinHash[pinID] as pinStructure;
		Color pinColor = thisPin.pinLabel.secretColor;
		GameObject baseObject;
		if(refMan.xmlFunctions().extraColorHash.Count > 0) {
			// Scales each channel to 0-255 and snaps it to the nearest multiple of 15 to build the
			// lookup key. Example: r = 0.4 gives 102/15 = 6.8, which rounds to 7, so 105. The
			// extra colour table is used whenever it has entries, otherwise the main_VB one.
			baseObject = refMan.xmlFunctions().extraColorHash[new Vector3(Mathf.Round(pinColor.r * 255f / 15f) * 15f, Mathf.Round(pinColor.g * 255f / 15f) * 15f, Mathf.Round(pinColor.b * 255f / 15f) * 15f)] as GameObject;
		}
		else
			baseObject = refMan.main_VB().getColorHash()[new Vector3(Mathf.Round(pinColor.r * 255f / 15f) * 15f, Mathf.Round(pinColor.g * 255f / 15f) * 15f, Mathf.Round(pinColor.b * 255f / 15f) * 15f)] as GameObject;
		// the page is sent the pin ID and either the object's ID or an empty string when no object
		// matches
		if(baseObject != null)
			Application.ExternalCall( "unitySetPinnedObject", pinID, utilityFunctionsReference.getID(baseObject));
		else
			Application.ExternalCall( "unitySetPinnedObject", pinID, String.Empty);
	}
	public virtual void requestPinnedObjects(string inValue) {
		UnityScript.Lang.Array pinnedObjects = new UnityScript.Lang.Array();
		pinStructure thisPin;
		foreach(System.Collections.DictionaryEntry de in pinHash) {
			thisPin = pinHash[de.Key] as pinStructure;
			Color pinColor = thisPin.pinLabel.secretColor;
			GameObject baseObject;
			if(refMan.xmlFunctions().extraColorHash.Count > 0) {
				baseObject = refMan.xmlFunctions().extraColorHash[new Vector3(Mathf.Round(pinColor.r * 255f / 15f) * 15f, Mathf.Round(pinColor.g * 255f / 15f) * 15f, Mathf.Round(pinColor.b * 255f / 15f) * 15f)] as GameObject;
			} else
				baseObject = refMan.main_VB().getColorHash()[new Vector3(Mathf.Round(pinColor.r * 255f / 15f) * 15f, Mathf.Round(pinColor.g * 255f / 15f) * 15f, Mathf.Round(pinColor.b * 255f / 15f) * 15f)] as GameObject;
			if(baseObject != null) {
				// each entry is "pinKey,objectID", or "pinKey,-1" when the colour matches nothing;
				// the whole array goes out as one argument
				pinnedObjects[pinnedObjects.length] = de.Key + "," + utilityFunctionsReference.getID(baseObject);
			} else {
				pinnedObjects[pinnedObjects.length] = de.Key + ",-1";
			}
		}
		Application.ExternalCall("unitySetPinnedObjects", new object[] { pinnedObjects });
	}
	// draws the labels, each on the circle round the body with a line to its structure, and the pins down the right
	// edge, each with its label and a line to its structure; where a structure lies on the screen, and its secret
	// colour there (what requestPinnedObjects reads back), are taken as they are drawn
	public virtual void OnGUI() {
		// the skin is set again each frame, before any of the style names below are looked up
		GUI.skin = refMan.guiMenu().getSkin();
		if(drawLabels) {
			foreach(labelStructure thisLabel in labelHash.Values) {
				placeLabel(thisLabel);
				drawGUILine(thisLabel.startPoint, thisLabel.endPoint);
				// the label's vertical centre sits on its circle point
				GUI.Label(new Rect(thisLabel.startPoint.x, thisLabel.startPoint.y - thisLabel.labelHeight / 2, thisLabel.labelWidth, thisLabel.labelHeight), thisLabel.labelText, "labelStyle");
			}
		}
		if(drawPins) {
			foreach(pinStructure thisPin in pinHash.Values) {
				placeLabel(thisPin.pinLabel);
				drawGUILine(thisPin.pinPosition, thisPin.pinLabel.endPoint);
				GUI.Box(new Rect(thisPin.pinPosition.x, thisPin.pinPosition.y, pinWidth, pinHeight), String.Empty, "pinStyle");
				// the pin's label is drawn to the left of its box, 5 px away
				GUI.Label(new Rect(thisPin.pinPosition.x - thisPin.pinLabel.labelWidth - 5, thisPin.pinPosition.y, thisPin.pinLabel.labelWidth, thisPin.pinLabel.labelHeight), thisPin.pinLabel.labelText, "labelStyle");
			}
		}
	}
	private void placeLabel(labelStructure thisLabel) {
		Renderer r = thisLabel.labelObject.renderer;
		Vector3 screenPoint = refMan.main_VB().getMainCameraObj().camera.WorldToScreenPoint(r.bounds.center);
		// WorldToScreenPoint measures y from the bottom while GUI measures it from the top, so y
		// is flipped; the material's "_SecretColor" value is passed in to be stored on the label
		calculateLabelProperties(thisLabel, new Vector2(screenPoint.x, Screen.height - screenPoint.y), r.material.GetColor("_SecretColor"));
	}
	/// <summary>
	/// Finds where the line from the circle centre through the structure's screen point crosses the
	/// circle, takes the crossing nearer the structure as the label's start point, and converts it
	/// to an angle so angleBump can space the labels out. Results are written back into thisLabel.
	/// </summary>
	public virtual void calculateLabelProperties(labelStructure thisLabel, Vector2 endPoint, Color pixelColor) {
		// the circle is moved 60 px right of the screen centre, and its radius is 20 px less than
		// the smaller half-dimension
		Vector2 circleCenter = new Vector2(Screen.width / 2 + 60, Screen.height / 2);
		float circleRadius  = Mathf.Min(Screen.width / 2, Screen.height / 2) - 20;
		float h = circleCenter.x;
		float k = circleCenter.y;
		// the line y = m x + c passes through both the centre (h,k) and endPoint
		float m = (endPoint.y - k) / (endPoint.x - h);
		float c = endPoint.y - m * endPoint.x;
		// Putting y = m x + c into (x-h)^2 + (y-k)^2 = r^2 gives a x^2 + g x + f = 0; t1 and t2
		// are its two roots. Because the line passes through the centre, the discriminant is
		// positive in exact arithmetic, and Abs only guards against rounding.
		float a = 1 + m * m;
		float g = -2 * h + 2 * c * m - 2 * k * m;
		float f = h * h - 2 * c * k + c * c + k * k - circleRadius * circleRadius;
		Vector2 t1 = new Vector2(0,0);
		Vector2 t2 = new Vector2(0,0);
		t1.x = (-g + Mathf.Sqrt(Mathf.Abs((g*g) - 4 * a * f))) / (2 * a);
		t2.x = (-g - Mathf.Sqrt(Mathf.Abs((g*g) - 4 * a * f))) / (2 * a);
		t1.y = m * t1.x + c;
		t2.y = m * t2.x + c;
		// when endPoint is directly above or below the centre, the slope is unusable, so the top
		// and bottom of the circle are used instead
		if(Mathf.Round(endPoint.x) == Mathf.Round(h)) {
			t1.x = endPoint.x;
			t1.y = k + circleRadius;
			t2.x = endPoint.x;
			t2.y = k - circleRadius;
		}
		Vector2 startPoint = new Vector2(0,0);
		if(Vector2.Distance(t1, endPoint) < Vector2.Distance(t2, endPoint))
			startPoint = t1;
		else
			startPoint = t2;
		// Angle from the circle's rightmost point via chord length, angle = 2 asin(chord / 2r),
		// which runs clockwise on screen because GUI y grows downward. Example: the bottom point
		// (h, k+r) has chord r√2, asin(√2/2) = 45°, so the angle is 90°. Points above the centre
		// get 360 minus the angle.
		float chordLength = Vector2.Distance(startPoint, new Vector2(circleCenter.x + circleRadius, circleCenter.y));
		float angle = 2 * Mathf.Asin(0.5f * chordLength / circleRadius) * Mathf.Rad2Deg;
		if(startPoint.y < circleCenter.y)
			angle = 360 - angle;
		float nangle = angle;
		nangle = angleBump(angle, UnityScript.Lang.UnityBuiltins.parseInt(thisLabel.labelID));
		// a bumped angle is turned back into a circle point with the same clockwise convention,
		// e.g. 90° gives (h, k+r)
		if(nangle != angle) {
			angle = nangle;
			startPoint.x = circleCenter.x + circleRadius * Mathf.Cos((angle)/Mathf.Rad2Deg);
			startPoint.y = circleCenter.y + circleRadius * Mathf.Sin((angle)/Mathf.Rad2Deg);
		}
		thisLabel.startPoint = startPoint;
		thisLabel.endPoint = endPoint;
		thisLabel.secretColor = pixelColor;
		thisLabel.circleAngle = angle;
	}
	/// <summary>
	/// Draws a 2 px line with the "lineStyle" label by rotating the GUI matrix about startPoint so
	/// that a horizontal rect of length hyp points at endPoint. The matching rotation back
	/// afterwards is needed, or every later GUI call in the frame would be drawn rotated.
	/// </summary>
	public virtual void drawGUILine(Vector2 startPoint, Vector2 endPoint) {
		float hyp = Vector2.Distance(startPoint, endPoint);
		float angle = 0;
		
		// Only the x test changes the formula. Example: (0,0) to (10,10) gives asin(-0.707) = -45,
		// so the angle is 405, which is 45° clockwise (down-right). (10,10) to (0,0) gives 180 +
		// 45 = 225 (up-left).
		if( (startPoint.x <= endPoint.x) && (startPoint.y <= endPoint.y) )
		{
			angle = 360 - Mathf.Asin( (startPoint.y - endPoint.y) / hyp) * Mathf.Rad2Deg;
		}
		else if( (startPoint.x <= endPoint.x) && (startPoint.y > endPoint.y) )
		{
			angle = 360 - Mathf.Asin( (startPoint.y - endPoint.y) / hyp) * Mathf.Rad2Deg;
		}
		else if( (startPoint.x > endPoint.x) && (startPoint.y > endPoint.y) )
		{
			angle = 180 + Mathf.Asin( (startPoint.y - endPoint.y) / hyp) * Mathf.Rad2Deg;
		}
		else if( (startPoint.x > endPoint.x) && (startPoint.y <= endPoint.y) )
		{
			angle = 180 + Mathf.Asin( (startPoint.y - endPoint.y) / hyp) * Mathf.Rad2Deg;
		}
		GUIUtility.RotateAroundPivot(angle, startPoint);
		GUI.Label(new Rect(startPoint.x, startPoint.y, hyp, 2),String.Empty, "lineStyle");
		GUIUtility.RotateAroundPivot(-angle, startPoint);
	}
}
