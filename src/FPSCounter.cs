using UnityEngine;

// Frame rate on "FPS", measured over half a second.
[System.Serializable]
public class FPSCounter : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float fps = 60;
	private int frames = 0;
	private float intervalStart = 0;

	public virtual void Update() {
		frames++;
		if (Time.time - intervalStart >= updateInterval) {
			fps = frames / (Time.time - intervalStart);
			frames = 0;
			intervalStart = Time.time;
		}
	}

	public virtual float GetFPS() {
		return fps;
	}
}
