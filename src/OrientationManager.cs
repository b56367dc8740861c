using UnityEngine;

// Tells its listeners when the screen turns: each frame it compares the screen's orientation with the last one and,
// when it changed, raises onOrientationChange with whether the screen is now landscape. One for the app, made when
// first asked for (Instance()).
[System.Serializable]
public class OrientationManager : MonoBehaviour
{
	private static OrientationManager instance;

	public OrientationEvent onOrientationChange = new OrientationEvent();

	private ScreenOrientation lastOrientation;

	public static OrientationManager Instance()
	{
		if (instance == null) new GameObject("OrientationManager").AddComponent<OrientationManager>();
		return instance;
	}

	public virtual void Awake()
	{
		instance = this;
		lastOrientation = Screen.orientation;
	}

	public virtual void Update()
	{
		if (Screen.orientation == lastOrientation) return;
		lastOrientation = Screen.orientation;
		onOrientationChange.Invoke(Screen.width > Screen.height);
	}
}
