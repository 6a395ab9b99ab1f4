// Stands in for the maker's cloud-save server: saves live in a local server folder,
// persistentDataPath/server, and every answer comes from what that folder holds.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class NBSync {
	// A file in the server folder (made when missing).
	internal static string ServerPath(string file) {
		string dir = Path.Combine(Application.persistentDataPath, "server");
		Directory.CreateDirectory(Path.Combine(dir, "saves"));
		return Path.Combine(dir, file);
	}

	// This device: {"id": player id, "sync": server save time at the last push or pull}.
	static JObject Device() {
		string p = ServerPath("device.json");
		if (File.Exists(p)) {
			return JObject.Parse(File.ReadAllText(p));
		}
		JObject d = new JObject { ["id"] = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(), ["sync"] = 0L };
		File.WriteAllText(p, d.ToString());
		return d;
	}

	static void SetDevice(string id, long sync) {
		File.WriteAllText(ServerPath("device.json"), new JObject { ["id"] = id, ["sync"] = sync }.ToString());
	}

	static string SavePath(string id) {
		return ServerPath(Path.Combine("saves", id + ".json"));
	}

	public static string playerID {
		get { return (string)Device()["id"]; }
	}

	// Sends the local save (PlayerPrefs "save"); refused while the server holds a newer one.
	public static void pushToServer() {
		JObject d = Device();
		string id = (string)d["id"], p = SavePath(id);
		if (File.Exists(p) && File.GetLastWriteTimeUtc(p).Ticks > (long)d["sync"]) {
			Debug.Log("NBSync: server save of " + id + " is newer; not pushed");
			return;
		}
		File.WriteAllText(p, PlayerPrefs.GetString("save"));
		SetDevice(id, File.GetLastWriteTimeUtc(p).Ticks);
		Debug.Log("NBSync: pushed save of " + id);
	}

	// Pulls the server save into PlayerPrefs "save" only when it changed since this device's last sync;
	// pulled while the game runs (not as it starts), the main scene loads again to run it.
	public static void getSaveIfNeeded() {
		JObject d = Device();
		string id = (string)d["id"], p = SavePath(id);
		if (!File.Exists(p) || File.GetLastWriteTimeUtc(p).Ticks <= (long)d["sync"]) {
			return;
		}
		PlayerPrefs.SetString("save", File.ReadAllText(p));
		SetDevice(id, File.GetLastWriteTimeUtc(p).Ticks);
		Debug.Log("NBSync: pulled save of " + id);
		if (Time.time > 0) {
			SceneManager.LoadScene(0);
		}
	}

	// Links this device to the player whose id is the code, when the server holds that player's save.
	public static void registerCode(string code, Action<bool, string> callback) {
		string id = code.Trim().ToUpperInvariant();
		string msg;
		bool ok = File.Exists(SavePath(id));
		if (!ok) {
			msg = "No saved game was found for code " + code + ".";
		} else if (id == playerID) {
			msg = "This device already uses player ID " + id + ".";
		} else {
			// Sync 0: the server save is newer, so the next start pulls it.
			SetDevice(id, 0);
			msg = "This device now uses player ID " + id + ". Its saved game loads when the game next starts or resumes.";
		}
		Debug.Log("NBSync.registerCode(" + code + "): " + msg);
		if (callback != null) {
			callback(ok, msg);
		}
	}
}
