// Stands in for the maker's utilities (NBUtils, AppUtil).
using UnityEngine;

public static class NBUtils {
	public static void Log(string s) {
		Debug.Log(s);
	}

	// 75 -> "1:15", 3725 -> "1:02:05"
	public static string secondsToString(long s) {
		return s >= 3600 ? string.Format("{0}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60) : string.Format("{0}:{1:00}", s / 60, s % 60);
	}

	// The rect's world box, centred on its position and scaled as shown.
	public static Rect RectTransformToScreenSpace(RectTransform t) {
		Vector3 sc = t.lossyScale;
		float w = t.rect.width * sc.x, h = t.rect.height * sc.y;
		return new Rect(t.position.x - w / 2, t.position.y - h / 2, w, h);
	}

	// A pulse on a button, called every frame while it should draw the eye.
	public static void Attract(GameObject go) {
		go.transform.localScale = Vector3.one * (1 + .08f * Mathf.Sin(Time.time * 8));
	}

	public static void UnAttract(GameObject go) {
		go.transform.localScale = Vector3.one;
	}
}

public static class AppUtil {
	public static string VersionString() {
		return Application.version;
	}
}
