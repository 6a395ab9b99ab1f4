// Stands in for the OS opening the app by URL: Open delivers the URL to the game's callback.
using System;
using UnityEngine;

public static class URLScheme {
	static Action<string> callback;
	static string pending;

	// A URL opened before the game listens is delivered when it does.
	public static void SetCallback(Action<string> cb) {
		callback = cb;
		if (cb != null && pending != null) {
			string url = pending;
			pending = null;
			cb(url);
		}
	}

	public static void Open(string url) {
		Debug.Log("URL opened: " + url);
		if (callback != null) {
			callback(url);
		} else {
			pending = url;
		}
	}
}
