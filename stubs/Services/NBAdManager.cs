// Stands in for the video ad service: the stand-in ad "plays" at once and reports it.
using System;
using UnityEngine;

public static class NBAdManager {
	static bool cached;

	public static bool adsDisabled {
		get { return PlayerPrefs.GetInt("adsDisabled") == 1; }
		set { PlayerPrefs.SetInt("adsDisabled", value ? 1 : 0); }
	}

	public static void Init() {
		Debug.Log("Ads: ready");
	}

	public static void TryCache() {
		if (!cached && !adsDisabled) {
			cached = true;
			Debug.Log("Ads: video cached");
		}
	}

	public static void PlayAd(Action done) {
		Debug.Log("Ads: video played to the end");
		cached = false;
		if (done != null) {
			done();
		}
	}
}
