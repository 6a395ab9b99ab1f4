using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The GAME controller: made first, it loads the save (PlayerPrefs "save", written by Player.Save)
/// into the player and game statics, then starts the city of the player's level.
/// </summary>
public class GameState : MonoBehaviour {

	// Saved construction times count from here.
	public static readonly long RefDateTicks = new DateTime(2015, 1, 1).Ticks;

	void Awake() {
		// A newer save on the cloud server (pushed elsewhere, or of a linked player) comes first.
		NBSync.getSaveIfNeeded();
		string s = PlayerPrefs.GetString("save");
		// No save: every value takes its new player default.
		JObject j = string.IsNullOrEmpty(s) ? new JObject() : JObject.Parse(s);
		Debug.Log("GameState: " + (j.Count == 0 ? "new player" : "save loaded"));

		Player.coins = (double?)j["coins"] ?? Player.StartCoins;
		Player.bux = (double?)j["bux"] ?? 0;
		Player.keys = (double?)j["keys"] ?? 0;
		Player.keysSpent = (double?)j["keysSpent"] ?? 0;
		Player.pig = (double?)j["pig"] ?? 0;
		Player.boostLeft = (double?)j["boostLeft"] ?? 0;
		Player.earnRate = 0;
		Player.cityLvl = (int?)j["cityLvl"] ?? 1;
		Player.completions = (int?)j["completions"] ?? 0;
		Player.tutStep = (int?)j["tutStep"] ?? 0;
		Player.buildings = j["buildings"]?.ToObject<Dictionary<string, int>>() ?? new Dictionary<string, int>();
		UpgradeDefs.LoadCounts(j["upgrades"]?.ToObject<Dictionary<string, int>>() ?? new Dictionary<string, int>());

		City.carsUnlocked = (int?)j["cars"] ?? 0;
		City.planesUnlocked = (int?)j["planes"] ?? 0;
		City.boatsUnlocked = (int?)j["boats"] ?? 0;
		City.bankEarn = (double?)j["bankEarn"] ?? double.MinValue;
		City.totalEarn = 0;
		MissionDefs.curMission = (int?)j["mission"] ?? 0;
		MissionDefs.curMissionProg = (double?)j["missionProg"] ?? 0;

		// Values keep their JSON types (long, double, string, bool), as City.LoadLots checks.
		City.loadLots = j["lots"]?.ToObject<Dictionary<string, DSO>>();
		City.loadAbsenceFromTicks = (long?)j["time"] ?? 0;

		// Waypoints of an earlier run in this process.
		Boat.turnPoints = null;

		BCSyncItems.Init();
	}

	void Start() {
		Debug.Log("instantiate city: Prefabs/city" + Player.cityLvl);
		Instantiate(Resources.Load("Prefabs/city" + Player.cityLvl));
		if (Player.tutStep == 0) {
			Hud.ShowCurrentTutStep();
		} else {
			// No tip opens: the HUD buttons are set as a closing menu sets them.
			Hud.instance.HideButtons(false);
		}
	}
}
