using System;
using UnityEngine;

/// <summary>
/// On the main camera: where its view centre meets the ground, recentring on a ground point,
/// and screenshots. Drag and zoom are not served, so there is no glide or held touch to clear.
/// </summary>
public class TouchCamera : MonoBehaviour {

	public static TouchCamera instance;

	void Awake() {
		instance = this;
	}

	public static void ClearVelocities() {
	}

	public void ClearTouches() {
	}

	// Where the ray through the view centre meets y = 0.
	public static Vector3 LookingAtXZ() {
		Transform t = Camera.main.transform;
		Vector3 p = t.position, f = t.forward;
		if (f.y >= 0) {
			return new Vector3(p.x, 0, p.z);
		}
		Vector3 at = p + f * (-p.y / f.y);
		return new Vector3(at.x, 0, at.z);
	}

	// Slides the camera so its view centre meets that ground point.
	public static void CenterOn(Vector3 pos) {
		Vector3 at = LookingAtXZ();
		Camera.main.transform.position += new Vector3(pos.x - at.x, 0, pos.z - at.z);
	}

	// Taken at once: nothing is drawn here, so the picture is a blank texture of the screen's size
	// (half size unless fullSize).
	public static void StartScreenshot(Action taken, Action<Texture2D> complete, bool fullSize) {
		int d = fullSize ? 1 : 2;
		Texture2D tex = new Texture2D(Screen.width / d, Screen.height / d);
		if (taken != null) taken();
		if (complete != null) complete(tex);
	}
}
