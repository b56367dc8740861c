using UnityEngine;

// Decides which version of the app runs on this device: "IPAD" on a tablet, "IPHONE" on a phone,
// from the shape of the screen (a tablet is close to 4:3, a phone is wide), and keeps the uGUI canvas of that version.
[System.Serializable]
public class UniversalMaster : MonoBehaviour
{
	public GameObject iPadCanvas;
	public GameObject iPhoneCanvas;

	public virtual void Awake() {
		// 1 = tablet, 0 = phone; read by the menus, the controls and the store
		PlayerPrefs.SetInt("deviceType", getActiveVersion() == "IPAD" ? 1 : 0);
		if (iPadCanvas != null) iPadCanvas.SetActive(getActiveVersion() == "IPAD");
		if (iPhoneCanvas != null) iPhoneCanvas.SetActive(getActiveVersion() == "IPHONE");
	}

	public virtual string getActiveVersion() {
		float longSide = Mathf.Max(Screen.width, Screen.height);
		float shortSide = Mathf.Min(Screen.width, Screen.height);
		return (longSide / shortSide < 1.5f) ? "IPAD" : "IPHONE";
	}

	public virtual GameObject GetCanvasObject() {
		return (getActiveVersion() == "IPAD") ? iPadCanvas : iPhoneCanvas;
	}
}
