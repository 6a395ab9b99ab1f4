using System;
using UnityEngine;

/// <summary>
/// On the main camera: a one-finger drag slides the view (the ground under the finger stays under
/// it) and leaves a glide; a two-finger pinch zooms. Also where the view centre meets the ground,
/// recentring on a ground point, and screenshots. City keeps the view inside its scroll box.
/// </summary>
public class TouchCamera : MonoBehaviour {

	public static TouchCamera instance;

	// Zoom limits (orthographic size): in to half of the first city's start, out past 500.
	private static float minZoom = 65, maxZoom = 800;
	// Share of the glide speed kept after a second.
	private static float glideKeep = .05f;

	private Vector3 velocity;
	// The touch in progress was dropped; the next one counts.
	private bool dropTouch;

	void Awake() {
		instance = this;
	}

	public static void ClearVelocities() {
		if (instance != null) {
			instance.velocity = Vector3.zero;
		}
	}

	public void ClearTouches() {
		dropTouch = Input.touchCount > 0;
	}

	void Update() {
		float dt = Time.deltaTime;
		if (Input.touchCount == 0) {
			dropTouch = false;
			if (velocity.sqrMagnitude > 1) {
				transform.position += velocity * dt;
				velocity *= Mathf.Pow(glideKeep, dt);
			}
			return;
		}
		Touch t0 = Input.GetTouch(0);
		if (t0.phase == TouchPhase.Began) {
			velocity = Vector3.zero;
			// A touch that starts on the UI is the UI's.
			dropTouch = dropTouch || Hud.IsPointerOverUI();
		}
		if (dropTouch || dt <= 0) {
			return;
		}
		if (Input.touchCount == 1) {
			if (t0.phase == TouchPhase.Moved) {
				Camera cam = GetComponent<Camera>();
				Vector3 move = OnGround(cam.ScreenPointToRay(t0.position - t0.deltaPosition)) - OnGround(cam.ScreenPointToRay(t0.position));
				transform.position += move;
				velocity = move / dt;
			}
		} else {
			Touch t1 = Input.GetTouch(1);
			float was = ((t0.position - t0.deltaPosition) - (t1.position - t1.deltaPosition)).magnitude;
			float now = (t0.position - t1.position).magnitude;
			if (was > 0 && now > 0) {
				Camera cam = GetComponent<Camera>();
				cam.orthographicSize = Mathf.Clamp(cam.orthographicSize * was / now, minZoom, maxZoom);
			}
			velocity = Vector3.zero;
		}
	}

	// Where the ray meets y = 0 (below its origin if it never does).
	static Vector3 OnGround(Ray r) {
		Vector3 p = r.origin, f = r.direction;
		if (f.y >= 0) {
			return new Vector3(p.x, 0, p.z);
		}
		Vector3 at = p + f * (-p.y / f.y);
		return new Vector3(at.x, 0, at.z);
	}

	// Where the ray through the view centre meets y = 0.
	public static Vector3 LookingAtXZ() {
		Transform t = Camera.main.transform;
		return OnGround(new Ray(t.position, t.forward));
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
