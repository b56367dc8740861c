using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Lookup tables of the model on "Body": ids to objects, original shaders, and the secret colour of each
// structure (the colour key under which Main_VB's colorHash finds it). The extra* tables hold an extra scene's.
[System.Serializable]
public class XMLFunctions : MonoBehaviour
{
	public Hashtable gameobjectIDHash = new Hashtable();
	public Hashtable shaderHash = new Hashtable();
	public Hashtable extraGameobjectIDHash = new Hashtable();
	public Hashtable extraShaderHash = new Hashtable();
	public Hashtable extraTransparentHash = new Hashtable();
	public Hashtable extraColorHash = new Hashtable();
	public List<GameObject> extraExceptionObjects = new List<GameObject>();
	public List<ExceptionList> extraExceptionObjectLists = new List<ExceptionList>();
	public Component[] extraRenderers;

	private ReferenceManager refMan;

	public virtual void Awake() {
		refMan = GameObject.Find("RefMan").GetComponent<ReferenceManager>();
	}

	public virtual void Start() {
		GameObject model = GameObject.Find("component");
		List<Component> renderers = new List<Component>();
		readModel(model.transform, gameobjectIDHash, shaderHash, refMan.main_VB().getColorHash(), renderers);
		refMan.main_VB().setAllRenderers(renderers.ToArray());
	}

	// indexes every object below root; each renderer keeps its original colour and shader and gets a secret colour
	public virtual void readModel(Transform root, Hashtable idHash, Hashtable shaders, Hashtable colors, List<Component> renderers) {
		foreach (Transform child in root) {
			idHash[refMan.utilityFunctions().getID(child.gameObject)] = child.gameObject;
			Renderer r = child.renderer;
			if (r != null) {
				renderers.Add(r);
				foreach (Material m in r.materials) {
					shaders[m.name] = m.shader;
					m.SetColor("_OrigColor", m.color);
				}
				// an extra scene's keys follow the body's, so that a tap tells the two apart
				int n = colors.Count + (colors == extraColorHash ? refMan.main_VB().getColorHash().Count : 0) + 1;
				Vector3 key = new Vector3((n % 17) * 15, (n / 17 % 17) * 15, (n / 289 % 17) * 15);
				r.material.SetColor("_SecretColor", new Color(key.x / 255f, key.y / 255f, key.z / 255f));
				colors[key] = child.gameObject;
			}
			readModel(child, idHash, shaders, colors, renderers);
		}
	}

	// hands every structure of the model (each object with a renderer) to the search: its name, id and gender layer
	public virtual void addSearchEntries(Transform root) {
		foreach (Transform child in root) {
			if (child.renderer != null)
				refMan.searchFunctions().addEntry(child.name.Substring(0, child.name.LastIndexOf("~")), refMan.utilityFunctions().getID(child.gameObject), child.gameObject.layer);
			addSearchEntries(child);
		}
	}
}
