using UnityEngine;
using System.Collections;
using System.Globalization;

// The timeline player on "Body": plays a timeline string (a view, a quiz's scene, a share link) as keyframes sorted
// by time on a scene reset to the timeline's start, and keeps what it did (visibility, selection, disabled objects).
[System.Serializable]
public class TimelineManagerFunctions : MonoBehaviour
{
	public bool initialized = false; // true once a timeline's first keyframe has run
	public bool onRails = false; // the timeline drives the camera (a timed timeline is playing)
	public bool blinking = false;
	public bool fading = false;

	public Hashtable visibilityHash = new Hashtable(); // id -> 0 visible, 1 transparent, 2 hidden
	public Hashtable selectionHash = new Hashtable(); // id -> 1 when the timeline selected it
	public UnityScript.Lang.Array disabledObjects = new UnityScript.Lang.Array(); // per executed keyframe: Hashtable of the ids disabled at that state
	public int lastExecutedFrame = 0;
	public UnityScript.Lang.Array keyframes = new UnityScript.Lang.Array(); // keyframeObjects sorted by startTime
	public float seekTime = 0; // seconds since the timeline started

	private ReferenceManager refMan;
	private int timelineRun = 0; // counts the timelines started: a timeline stops playing when a newer one starts
	private int nextKeyframe = 0;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	// reads the timeline, resets the scene to its start and plays it: the keyframes at time 0 at once (before this
	// returns its first step), the later ones as time passes
	public virtual IEnumerator initTimeline(string timeline) {
		int run = ++timelineRun;
		onRails = false;
		blinking = false;
		fading = false;
		keyframes = readTimeline(timeline);
		resetScene();
		disabledObjects = new UnityScript.Lang.Array();
		lastExecutedFrame = 0;
		nextKeyframe = 0;
		seekTime = 0;
		float startTime = Time.time;

		executeDueKeyframes(true);
		if (keyframes.length == 0) initialized = true;
		if (nextKeyframe >= keyframes.length) yield break;

		// a timed timeline: the later keyframes run as their time comes; the camera follows them while onRails
		// (the user taking the camera turns it off)
		onRails = true;
		while (nextKeyframe < keyframes.length) {
			yield return null;
			if (run != timelineRun) yield break;
			seekTime = Time.time - startTime;
			executeDueKeyframes(onRails);
		}
		onRails = false;
	}

	// puts the orbit camera where keyframe index (or the last keyframe before it that moves the camera) says
	public virtual void executeKeyframeCamera(int index) {
		for (int i = Mathf.Min(index, keyframes.length - 1); i >= 0; i--) {
			keyframeObject keyframe = keyframes[i] as keyframeObject;
			if (keyframe.cameraData != null) {
				moveCamera(keyframe.cameraData);
				return;
			}
		}
	}

	private void executeDueKeyframes(bool moveTheCamera) {
		while (nextKeyframe < keyframes.length && (keyframes[nextKeyframe] as keyframeObject).startTime <= seekTime) {
			executeKeyframe(nextKeyframe, moveTheCamera);
			nextKeyframe++;
			initialized = true;
		}
	}

	private void executeKeyframe(int index, bool moveTheCamera) {
		keyframeObject keyframe = keyframes[index] as keyframeObject;
		// what is disabled at this state: what was disabled at the previous one, changed by this keyframe
		Hashtable disabled = (index > 0 && disabledObjects.length >= index) ? new Hashtable(disabledObjects[index - 1] as Hashtable) : new Hashtable();
		for (int i = 0; i < keyframe.actions.length; i++) {
			actionObject action = keyframe.actions[i] as actionObject;
			GameObject target = findObject(action.obj as string);
			if (target == null) continue;
			if (action.visibility >= 0) setVisibility(target, action.visibility, disabled);
			if (action.selected == 1) select(target);
		}
		if (keyframe.cameraData != null && moveTheCamera) moveCamera(keyframe.cameraData);
		disabledObjects[index] = disabled;
		lastExecutedFrame = index;
	}

	// 0 shows, 1 makes transparent, 2 hides each structure of target (target itself or the structures below it)
	private void setVisibility(GameObject target, int visibility, Hashtable disabled) {
		VisibilityFunctions visibilityFunctions = refMan.visibilityFunctions();
		foreach (Renderer r in target.GetComponentsInChildren<Renderer>(true)) {
			string id = refMan.utilityFunctions().getID(r.gameObject);
			if (visibility == 0) {
				visibilityFunctions.showObjectByID(id);
				visibilityHash[id] = (r.transform.tag == "transObject") ? 1 : 0;
				disabled.Remove(id);
			} else if (visibility == 1) {
				visibilityFunctions.transparentObjectByID(id);
				visibilityHash[id] = 1;
				disabled.Remove(id);
			} else {
				visibilityFunctions.hideObjectByID(id);
				visibilityHash[id] = 2;
				disabled[id] = 1;
			}
		}
	}

	private void select(GameObject target) {
		if (!refMan.utilityFunctions().isObjectSelected(target)) refMan.selectionFunctions().selectObject(target);
		selectionHash[refMan.utilityFunctions().getID(target)] = 1;
	}

	// the camera flies to the keyframe's view through CameraFunctions, or jumps there when its duration is 0
	private void moveCamera(cameraAniObject cam) {
		ObjectInspectionCamera orbit = refMan.objectInspectionCamera();
		CameraFunctions cameraFunctions = refMan.cameraFunctions();
		mainInterface main = refMan.main_VB();
		// turn the short way: the orbit angle may have gone round several times
		float turn = (orbit.x - cam.toX) % 360f;
		if (turn > 180) turn -= 360;
		if (turn < -180) turn += 360;
		cam.fromX = cam.toX + turn;
		cam.fromY = orbit.y;
		cam.fromD = orbit.distance;
		cam.fromPivot = orbit.pivotPosition;
		if (cam.duration <= 0) {
			cameraFunctions.animating = false;
			orbit.x = cam.toX;
			orbit.y = cam.toY;
			orbit.distance = cam.toD;
			orbit.pivotPosition = cam.toPivot;
			main.getFullBody().transform.position = main.getInitBodyPosition();
			main.getFullBody().transform.rotation = main.getInitBodyRotation();
			orbit.updateCamera();
			return;
		}
		cameraFunctions.animationStartTime = Time.time;
		cameraFunctions.aniX = cam.toX;
		cameraFunctions.aniY = cam.toY;
		cameraFunctions.aniDistance = cam.toD;
		cameraFunctions.aniPivotPosition = cam.toPivot;
		cameraFunctions.zoomBodyPosition = main.getInitBodyPosition();
		cameraFunctions.gainPerspective = false;
		cameraFunctions.fromX = cam.fromX;
		cameraFunctions.fromY = cam.fromY;
		cameraFunctions.fromDistance = cam.fromD;
		cameraFunctions.fromPivotPosition = cam.fromPivot;
		cameraFunctions.fromBodyPosition = main.getFullBody().transform.position;
		cameraFunctions.fromBodyRotation = main.getFullBody().transform.rotation;
		cameraFunctions.animationDuration = cam.duration;
		cameraFunctions.animationID = "timeline";
		cameraFunctions.animating = true;
	}

	// the timeline's start: every structure hidden, solid and deselected, no transparency of a previous view kept
	private void resetScene() {
		refMan.selectionFunctions().deselectAll("initTimeline");
		selectionHash = new Hashtable();
		visibilityHash = new Hashtable();
		refMan.systemLoader().transparentHash.Clear();
		Component[] renderers = refMan.main_VB().getAllRenderers();
		if (renderers == null) return;
		for (int i = 0; i < renderers.Length; i++) {
			Renderer r = renderers[i] as Renderer;
			if (r == null) continue;
			r.enabled = false;
			makeSolid(r);
		}
	}

	// shows again, solid, each structure the timeline shows (its enableRender commands), leaving the selection, the
	// camera and the rest of the scene as they are
	public virtual void showTimeline(string timeline) {
		UnityScript.Lang.Array frames = readTimeline(timeline);
		for (int i = 0; i < frames.length; i++)
			foreach (actionObject action in (frames[i] as keyframeObject).actions) {
				GameObject target = findObject(action.obj as string);
				if (target != null && action.visibility == 0)
					foreach (Renderer r in target.GetComponentsInChildren<Renderer>(true)) {
						r.enabled = true;
						makeSolid(r);
					}
			}
	}

	private void makeSolid(Renderer r) {
		XMLFunctions xmlFunctions = refMan.xmlFunctions();
		foreach (Material m in r.materials) {
			Shader original = (xmlFunctions.extraShaderHash.ContainsKey(m.name) ? xmlFunctions.extraShaderHash[m.name] : xmlFunctions.shaderHash[m.name]) as Shader;
			if (original != null) m.shader = original;
			Color c = m.color;
			c.a = 1;
			m.color = c;
		}
		r.transform.tag = "solidObject";
	}

	// "~id" and "Name#suffix~id" by their id, else by the object's name (or an id given alone)
	private GameObject findObject(string objName) {
		if (objName == null || objName == string.Empty) return null;
		XMLFunctions xmlFunctions = refMan.xmlFunctions();
		GameObject obj = null;
		if (objName.IndexOf('~') != -1) {
			string id = refMan.utilityFunctions().getID(objName);
			obj = xmlFunctions.extraGameobjectIDHash[id] as GameObject;
			if (obj == null) obj = xmlFunctions.gameobjectIDHash[id] as GameObject;
			if (obj != null) return obj;
		}
		obj = GameObject.Find(objName);
		if (obj != null) return obj;
		obj = xmlFunctions.extraGameobjectIDHash[objName] as GameObject;
		if (obj == null) obj = xmlFunctions.gameobjectIDHash[objName] as GameObject;
		return obj;
	}

	// A timeline is a string of commands {time|flag|command|args...}, time in seconds:
	//   {t|duration|cameraMove|pivotX|pivotY|pivotZ|x|y|distance}   the orbit camera flies there in duration seconds
	//                                                              (empty: CameraFunctions.defaultDuration; 0: jumps)
	//   {t||enableRender|obj} {t||transparent|obj} {t||disableRender|obj} {t||select|obj}
	// obj is "~id", a full object name "Name#suffix~id" (found by its id) or the name of an object without an id
	// ("component"). The commands are sorted by time (keeping their order within a time), one keyframe per time;
	// unknown or malformed commands are skipped. An action's visibility is 0, 1, 2 as in visibilityHash, -1 = unchanged.
	private UnityScript.Lang.Array readTimeline(string timeline) {
		UnityScript.Lang.Array result = new UnityScript.Lang.Array();
		if (timeline == null) return result;
		ArrayList commands = new ArrayList();
		int end = timeline.IndexOf('}');
		while (end != -1) {
			int start = timeline.LastIndexOf('{', end);
			if (start != -1) {
				string command = timeline.Substring(start + 1, end - start - 1);
				float time = 0;
				string timeField = command.Split('|')[0].Trim();
				if (timeField == string.Empty || readFloat(timeField, out time)) commands.Add(new sortObject(commands.Count, time, command));
			}
			end = timeline.IndexOf('}', end + 1);
		}

		// insertion sort by time: stable, and quick for the usual timeline whose commands are all at time 0
		sortObjectComparer byTime = new sortObjectComparer();
		for (int i = 1; i < commands.Count; i++) {
			object item = commands[i];
			int j = i - 1;
			while (j >= 0 && byTime.Compare(commands[j], item) > 0) {
				commands[j + 1] = commands[j];
				j--;
			}
			commands[j + 1] = item;
		}

		keyframeObject keyframe = null;
		cameraAniObject lastCamera = null;
		foreach (sortObject command in commands) {
			string[] fields = command.commandString.Split('|');
			if (fields.Length < 3) continue;
			actionObject action = null;
			cameraAniObject cam = null;
			switch (fields[2].Trim()) {
				case "cameraMove":
					cam = readCameraMove(command.key, fields);
					break;
				case "enableRender":
					if (fields.Length > 3) action = new actionObject(fields[3].Trim(), 0, false, 0, command.key);
					break;
				case "transparent":
					if (fields.Length > 3) action = new actionObject(fields[3].Trim(), 1, false, 0, command.key);
					break;
				case "disableRender":
					if (fields.Length > 3) action = new actionObject(fields[3].Trim(), 2, false, 0, command.key);
					break;
				case "select":
					if (fields.Length > 3) action = new actionObject(fields[3].Trim(), -1, false, 1, command.key);
					break;
			}
			if (action == null && cam == null) continue;
			if (keyframe == null || keyframe.startTime != command.key) {
				if (keyframe != null && keyframe.cameraData != null) lastCamera = keyframe.cameraData;
				keyframe = new keyframeObject(command.key, new UnityScript.Lang.Array(), 0, false, string.Empty, null, lastCamera, new UnityScript.Lang.Array(), null, null, null, false);
				result.push(keyframe);
			}
			if (action != null) keyframe.actions.push(action);
			if (cam != null) keyframe.cameraData = cam;
		}
		return result;
	}

	// {t|duration|cameraMove|pivotX|pivotY|pivotZ|x|y|distance}
	private cameraAniObject readCameraMove(float time, string[] fields) {
		if (fields.Length < 9) return null;
		float[] values = new float[6];
		for (int i = 0; i < 6; i++)
			if (!readFloat(fields[3 + i], out values[i])) return null;
		float duration = refMan.cameraFunctions().defaultDuration;
		if (fields[1].Trim() != string.Empty && !readFloat(fields[1], out duration)) return null;
		return new cameraAniObject(time, 0, 0, 0, values[3], values[4], values[5], Vector3.zero, new Vector3(values[0], values[1], values[2]), duration, "cameraMove");
	}

	private static bool readFloat(string text, out float value) {
		return float.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
