// Stands in for the maker's dialog framework: a queue of open dialogs, answered by button index.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgStub {
	public string title, message, icon;
	public string[] buttons;
	public object data;
	internal Action<int, DlgStub> handler;
}

public static class NavController {
	static List<DlgStub> dialogs = new List<DlgStub>();

	// An empty label means that button is not shown.
	public static void ShowDialog(string title, string msg, string btn0, string btn1, Action<int, DlgStub> handler = null, object data = null, string icon = null) {
		dialogs.Add(new DlgStub { title = title, message = msg, buttons = new[] { btn0, btn1 }, handler = handler, data = data, icon = icon });
		Debug.Log("Dialog: " + title + " | " + msg + " [" + btn0 + "|" + btn1 + "]");
	}

	// A restart of the app: no dialog stays open.
	public static void Clear() {
		dialogs.Clear();
	}

	public static DlgStub CurrentDialog() {
		return dialogs.Count > 0 ? dialogs[0] : null;
	}

	public static bool IsShowingDialog() {
		return dialogs.Count > 0;
	}

	// A button tap: closes the first dialog and runs its handler; false when there is no such button.
	public static bool Press(int index) {
		DlgStub d = CurrentDialog();
		if (d == null || index < 0 || index > 1 || string.IsNullOrEmpty(d.buttons[index])) {
			return false;
		}
		dialogs.RemoveAt(0);
		Debug.Log("Dialog button: " + d.buttons[index]);
		if (d.handler != null) {
			d.handler(index, d);
		}
		return true;
	}
}
