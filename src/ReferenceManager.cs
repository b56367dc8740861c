using UnityEngine;

// Scene service locator on "RefMan": every script reaches the others through it.
// Its references are filled in the scene, as the Inspector would.
[System.Serializable]
public class ReferenceManager : MonoBehaviour
{
	public UniversalMaster universalMaster;
	public SystemLoader systemLoaderScript;

	public virtual SystemLoader systemLoader() {
		return systemLoaderScript;
	}

	public virtual string getActiveVersion() {
		return universalMaster.getActiveVersion();
	}
}
