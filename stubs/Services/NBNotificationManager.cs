// Stands in for device notifications: it keeps what is scheduled and reports it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NBNotificationManager {
	public static List<string> scheduled = new List<string>();

	public static bool notesDisabled {
		get { return PlayerPrefs.GetInt("notesDisabled") == 1; }
		set { PlayerPrefs.SetInt("notesDisabled", value ? 1 : 0); }
	}

	public static void Init() {
		Debug.Log("Notifications: ready");
	}

	public static void Register() {
		Debug.Log("Notifications: registered");
	}

	public static void ScheduleNotification(DateTime when, string title, string msg, string app, int id) {
		if (notesDisabled) {
			return;
		}
		string note = when.ToLocalTime() + " #" + id + " " + app + ": " + title + " - " + msg;
		scheduled.Add(note);
		Debug.Log("Notifications: scheduled " + note);
	}

	public static void CancelAllNotifications() {
		scheduled.Clear();
		Debug.Log("Notifications: all cancelled");
	}
}
