// Stands in for the maker's sound library: there is no audio device, so it reports what would play.
using System;
using UnityEngine;

public static class NBSoundManager {
	public static int _numTracks = 4;
	const double trackSeconds = 150;
	static int track = -1;
	static DateTime trackStart;

	public static bool isMusicMuted {
		get { return PlayerPrefs.GetInt("musicMuted") == 1; }
		set {
			PlayerPrefs.SetInt("musicMuted", value ? 1 : 0);
			if (value && track >= 0) {
				Debug.Log("Music: stopped");
				track = -1;
			}
		}
	}

	public static bool isSFXMuted {
		get { return PlayerPrefs.GetInt("sfxMuted") == 1; }
		set { PlayerPrefs.SetInt("sfxMuted", value ? 1 : 0); }
	}

	public static void Init() {
		Debug.Log("Sound: ready, " + _numTracks + " music tracks");
	}

	public static void PlaySound(string name) {
		if (!isSFXMuted) {
			Debug.Log("Sound: " + name);
		}
	}

	public static void PlayMusicTrack(int t) {
		track = t % _numTracks;
		trackStart = DateTime.Now;
		Debug.Log("Music: track " + track);
	}

	// Starts the next track when the current one has run its length (or none plays while unmuted).
	public static void CheckTrackComplete() {
		if (!isMusicMuted && (track < 0 || (DateTime.Now - trackStart).TotalSeconds >= trackSeconds)) {
			PlayMusicTrack(track + 1);
		}
	}
}
