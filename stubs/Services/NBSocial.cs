// Stands in for the game-centre sign-in: scores and achievements are recorded in
// persistentDataPath/server/social.json and reported.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class NBSocial {
	public const string BoardIdKeys = "keys_spent";
	public const string Ach_City3 = "city_3", Ach_City4 = "city_4", Ach_City5 = "city_5", Ach_City6 = "city_6", Ach_City7 = "city_7", Ach_City8 = "city_8";

	static string FilePath() {
		return NBSync.ServerPath("social.json");
	}

	static JObject Records() {
		return File.Exists(FilePath()) ? JObject.Parse(File.ReadAllText(FilePath())) : new JObject { ["scores"] = new JObject(), ["achievements"] = new JObject() };
	}

	// The local player is signed in.
	public static void Init(Action<bool> callback) {
		Debug.Log("Social: signed in as " + NBSync.playerID);
		if (callback != null) {
			callback(true);
		}
	}

	// Keeps the best score of each board.
	public static void SubmitScore(long score, string board) {
		JObject r = Records();
		if ((long?)r["scores"][board] == null || (long)r["scores"][board] < score) {
			r["scores"][board] = score;
		}
		File.WriteAllText(FilePath(), r.ToString());
		Debug.Log("Social: score " + score + " on " + board);
	}

	public static void SubmitAchievement(string id, double percent) {
		JObject r = Records();
		r["achievements"][id] = Math.Max(percent, (double?)r["achievements"][id] ?? 0);
		File.WriteAllText(FilePath(), r.ToString());
		Debug.Log("Social: achievement " + id + " " + percent + "%");
	}

	public static void ShowNativeAchievementsUI() {
		Debug.Log("Social: achievements " + Records()["achievements"].ToString(Newtonsoft.Json.Formatting.None));
	}
}
