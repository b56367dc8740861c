using UnityEngine;

// The tablet's index screen (uGUI). The toolbar keeps it in step with the app: it slides with an Animation
// that a turn of the device stops, as the grid's does, and its background takes the black or white look.
[System.Serializable]
public class IndexUIScreen : UIScreen
{
	public GameObject backgroundImage;

	public virtual void UpdateFromRotation() {
		// Kill animation.
		if (GetComponent<Animation>().isPlaying)
			GetComponent<Animation>().Stop();
	}

	public virtual void UpdateColors(bool isBlack) {
		backgroundImage.GetComponent<Toggle>().setState(isBlack);
	}
}
