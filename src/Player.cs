using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The player's data. GameState loads it at start; Save writes it (and the city) back as JSON
/// under PlayerPrefs "save".
/// </summary>
public static class Player {

	// Enough for the first small lot (City.LotPurchasePrice: 2000).
	public const double StartCoins = 2500;

	public static double coins = StartCoins, bux, keys, keysSpent, pig, earnRate, boostLeft;
	public static int cityLvl = 1, completions, tutStep;
	public static long LastSaveTicks;

	// Buildings unlocked with keys.
	public static Dictionary<string, int> buildings = new Dictionary<string, int>();

	// Buildings every player has: all that start at level 1, plus the open-ended 64x015 and 64x027
	// so every ordinary zone and size has one at every level.
	public static Dictionary<string, int> builtInBuildings = (
		"32x009 32x012 32x013 32x016 32x029 32x031 32x036 32x043 32x064 32x081 " +	// residential
		"32x006 32x025 32x027 32x034 32x041 32x042 32x044 32x045 " +	// business
		"32x010 32x011 32x014 32x017 32x028 32x032 32x033 32x035 " +	// service
		"64x012 64x015 64x010 64x011 64x027 64x045 64x013 64x014 64x016 64x019 64x033"
	).Split(' ').ToDictionary(f => f, f => 1);

	public static void Save() {
		// Lots of the running city by name; before its Start, the ones still waiting to load.
		Dictionary<string, DSO> lots = City.loadLots;
		if (City.instance != null && City.instance.lots != null) {
			lots = new Dictionary<string, DSO>();
			foreach (Lot l in City.instance.lots) {
				DSO d = new DSO { { "l", (long)l.rawLotLvl }, { "r", (double)l.bRot }, { "z", (long)l.type },
					{ "b", l.constructTime.Ticks - GameState.RefDateTicks }, { "h", l.historical } };
				if (l.buildingInfo != null && (!l.IsSpecial() || l.type == ZoneType.Power)) {
					d["f"] = (string)l.buildingInfo["fab"];
				}
				lots[l.name] = d;
			}
		}
		JObject j = new JObject {
			["coins"] = coins, ["bux"] = bux, ["keys"] = keys, ["keysSpent"] = keysSpent, ["pig"] = pig,
			["boostLeft"] = boostLeft, ["cityLvl"] = cityLvl, ["completions"] = completions, ["tutStep"] = tutStep,
			["buildings"] = JObject.FromObject(buildings), ["upgrades"] = JObject.FromObject(UpgradeDefs.uCounts),
			["cars"] = City.carsUnlocked, ["planes"] = City.planesUnlocked, ["boats"] = City.boatsUnlocked,
			["bankEarn"] = City.bankEarn, ["mission"] = MissionDefs.curMission, ["missionProg"] = MissionDefs.curMissionProg,
			["time"] = DateTime.UtcNow.Ticks
		};
		if (lots != null) {
			j["lots"] = JObject.FromObject(lots);
		}
		PlayerPrefs.SetString("save", j.ToString(Formatting.None));
		LastSaveTicks = DateTime.Now.Ticks;
		Debug.Log("Player.Save");
	}
}
