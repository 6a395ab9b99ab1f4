using System.Collections.Generic;

/// <summary>
/// Missions, done one after another. Progress is kept for the current one; a finished mission
/// lights the mission button until it is claimed for its bux reward. Player.Save keeps the state.
/// </summary>
public static class MissionDefs {

	public static List<DSO> missions = new List<DSO>() {
		M(MissionType.BuildingsConstructed, 5, "Builder", "Construct 5 buildings", 5),
		M(MissionType.PopulationReached, 3000, "Town", "Reach a population of 3,000", 5),
		M(MissionType.BuildLvlLot, 10, "Level Up", "Build a lot to level 10", 10),
		M(MissionType.HaveNumCars, 2, "Traffic", "Own 2 car types", 10),
		M(MissionType.CarBonusesCollected, 5, "Toll Booth", "Collect 5 car bonuses", 10),
		M(MissionType.HaveNumFabs, 1, "Tiny Living", "Have a Tiny House in your city", 15, "32x029"),
		M(MissionType.BuildLvlPower, 2, "Power Up", "Grow the power plant to level 2", 15),
		M(MissionType.HaveNumPlanes, 1, "Take Off", "Own a plane", 20),
		M(MissionType.HaveNumBoats, 1, "Set Sail", "Own a boat", 20),
		M(MissionType.BoatBonusesCollected, 3, "Treasure", "Collect 3 boat bonuses", 25)
	};

	public static int curMission;
	public static double curMissionProg;

	static DSO M(MissionType type, double goal, string title, string desc, int reward, string fab = null) {
		DSO m = new DSO { { "type", type }, { "goal", goal }, { "title", title }, { "desc", desc }, { "reward", reward } };
		if (fab != null) {
			m["fab"] = fab;
		}
		return m;
	}

	// null when every mission is done
	public static DSO CurrentMission() {
		return curMission < missions.Count ? missions[curMission] : null;
	}

	public static MissionType CurMissionType() {
		DSO m = CurrentMission();
		return m == null ? MissionType.None : (MissionType)m["type"];
	}

	// Lights the button if the current mission is already done (City passes no mission).
	public static void FindCurMission(DSO m) {
		Attract(IsMissionComplete());
	}

	public static bool IsMissionComplete() {
		DSO m = CurrentMission();
		return m != null && curMissionProg >= (double)m["goal"];
	}

	public static void SetProgress(double p) {
		if (CurrentMission() == null) {
			return;
		}
		bool was = IsMissionComplete();
		curMissionProg = p;
		if (!was && IsMissionComplete()) {
			NBSoundManager.PlaySound("cheer");
			Attract(true);
		}
	}

	public static void AddProgress(double p) {
		SetProgress(curMissionProg + p);
	}

	// Pays the reward and moves on to the next mission.
	public static void ClaimMission() {
		if (!IsMissionComplete()) {
			return;
		}
		Player.bux += (int)CurrentMission()["reward"];
		curMission++;
		curMissionProg = 0;
		Attract(false);
		Player.Save();
	}

	static void Attract(bool on) {
		if (Hud.instance != null) {
			Hud.instance.SetMissionAttract(on);
		}
	}
}
