/*
 * Feature tests that boot the game through Play.Start, drive it with the same text commands a
 * player's taps become (via Do), then check HUD text, the open menu or dialog, and the static game
 * state in Player, City, UpgradeDefs and MissionDefs. The vehicle helpers chain together: BuyFirst
 * buys through a lot's list and calls Spawned to wait for the vehicle, and TapPickup checks what
 * tapping its pickup pays. Several tests call Start more than once to begin a second scenario. A
 * bare Start() leaves the stored save as it was, so it reloads whatever the game last saved;
 * Gifts, RegisterUrl and SaveAndLoad rely on this.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test per feature of the start (README.md "Features"), played through its commands.
public class Features : Play {

	/// <summary>
	/// Gives UTC ticks for a time the given number of minutes ago, as text to splice into a save's
	/// time field. Ago(10) makes the game load as if last played ten minutes ago, which is what
	/// brings up the Welcome Back dialog.
	/// </summary>
	static string Ago(double minutes) {
		return DateTime.UtcNow.AddMinutes(-minutes).Ticks.ToString();
	}

	// Waits (up to s seconds) until the city has a vehicle in that list.
	List<GameObject> Spawned(Func<City, List<GameObject>> list, float s = 5) {
		// Polls in half-second game waits, so s = 5 allows at most ten waits. The assertion after
		// the loop is what fails the test if nothing spawned in time.
		for (float t = 0; t < s && list(City.instance).Count == 0; t += .5f) {
			Do("wait 0.5");
		}
		Assert.NotEmpty(list(City.instance));
		return list(City.instance);
	}

	// Buys the first vehicle at that lot's list; returns it once it spawned and moves.
	GameObject BuyFirst(string lot, Func<City, List<GameObject>> list) {
		// Tapping the lot opens its vehicle list, entry 0 is the first vehicle, and Escape closes
		// the list so the game runs on. The half-second wait that follows must move the vehicle
		// more than one unit, which shows it is driving and not just placed.
		Do("tap " + lot, "press HandleUpgradeButton 0", "key Escape");
		GameObject v = Spawned(list)[0];
		Vector3 p = v.transform.position;
		Do("wait 0.5");
		Assert.True((v.transform.position - p).magnitude > 1);
		return v;
	}

	// Places a vehicle over the view centre, where a finger can reach it.
	static void ToViewCentre(GameObject v) {
		// Only x and z come from the view centre; the vehicle keeps its own height.
		Vector3 at = TouchCamera.LookingAtXZ();
		v.transform.position = new Vector3(at.x, v.transform.position.y, at.z);
	}

	// A vehicle with a pickup is tapped: it pays secs of earnings or bux (ten times if large).
	void TapPickup(GameObject v, Func<bool> hasCoin, double secs, double bux) {
		Assert.True(hasCoin());
		// The pickup is the first child whose name starts with "coin" or "bux"; a vehicle without
		// one makes First throw. A pickup scaled above 1 on x is the large kind and pays ten
		// times.
		Transform coin = v.GetComponentsInChildren<Transform>().First(t => t.name.StartsWith("coin") || t.name.StartsWith("bux"));
		bool isBux = coin.name.StartsWith("bux");
		// A car's small coin with secs = .5 should pay half a second of earnings; a large one pays
		// five seconds.
		double mult = coin.localScale.x > 1 ? 10 : 1, coins = Player.coins, b = Player.bux;
		float t = Time.time;
		Assert.Contains("tapped " + v.name, Do("tap " + v.name));
		Assert.False(hasCoin());
		Assert.Equal(b + (isBux ? bux * mult : 0), Player.bux);
		// Less the frames' earnings (Time.time is a float: a small error scaled to them is allowed).
		double frames = Player.earnRate * (Time.time - t), pay = isBux ? 0 : secs * mult * Player.earnRate;
		// The expected gain is frames plus pay, and the allowed error is 0.1% of that sum plus
		// 1e-9, so the check still works when both are zero. For example, with earnRate 100, a
		// large boat coin (15 s × 10) and 0.02 s of frames, pay is 150000 and frames 2, so the
		// error may be up to about 150.
		Assert.InRange(Player.coins - coins - frames - pay, -1e-3 * (pay + frames) - 1e-9, 1e-3 * (pay + frames) + 1e-9);
	}

	[Fact]
	public void NewPlayerHud() {
		// Start() with no save puts the first tutorial tip in front of the HUD, so it is closed
		// before the HUD is read.
		Start();
		Assert.Equal("TutFocus", Menu());
		Do("press CloseTapped");
		string hud = Do("show");
		foreach (string s in new[] { "City Name: Cactus Town", "Coins: [coin]2,500", "Rate: 0/sec", "Population: [pop]0", "Bux: [bux]0", "Keys: +0", "Buy Land!", "Level: 1" }) {
			Assert.Contains(s, hud);
		}
		// Before a city exists, the population shows 0 and nothing throws.
		City city = City.instance;
		City.instance = null;
		// Sets City.instance to null to call UpdatePop with no city, then puts the city back so
		// later steps and Dispose see it.
		Hud.instance.UpdatePop();
		City.instance = city;
	}

	[Fact]
	public void BuyLand() {
		Start("{tutStep:-1}");
		// Land costs 2000 of the 2500 starting coins, so about 500 is left. The range up to 600
		// allows for what the new lot earns before the check.
		string o = Do("tap lot-s1", "show");
		Assert.Contains("Empty Lot", o);
		Assert.Contains("Buy / [coin]2,000", o);
		Do("press BuyTapped");
		Assert.Null(Menu());
		Assert.True(L("lot-s1").rawLotLvl > 1);
		Assert.InRange(Player.coins, 500, 600);
		// The next lot costs more than is left.
		double coins = Player.coins;
		// The next lot costs more than is left, so the press reports a disabled button, the lot
		// stays at level 1, and coins only grow by earnings.
		Assert.Contains("the button is disabled", Do("tap lot-s2", "press BuyTapped"));
		Assert.Equal(1, L("lot-s2").rawLotLvl);
		Assert.InRange(Player.coins, coins, coins + 200);
	}

	[Fact]
	public void Build() {
		Start("{tutStep:-1}");
		Do("press OnButtonDown");
		// With no land owned, Build opens the Buy Land dialog instead of building.
		Assert.StartsWith("Buy Land|", Dlg());
		// boff0 x2: constructions take the shortest time, a second.
		Start("{tutStep:-1,upgrades:{boff0:2}}", "lot-s1 3 32x009 - 10", "lot-s2 4 32x006 - 100");
		Do("press OnButtonDown");
		Lot s2 = L("lot-s2");
		// The build goes to s2 (level 4 to 5), the lot built longest ago, and leaves s1 at 3.
		Assert.Equal(5, s2.lotLvl);
		Assert.True(s2.isBuilding());
		Assert.Equal(3, L("lot-s1").lotLvl);
		// One construction at a time in the first city.
		Assert.Contains("the button is disabled", Do("press OnButtonDown"));
		Assert.Contains("Build: 0", Do("show"));
		// 1.8 s is longer than the one-second construction. Once it is done, the building rests at
		// local y -1 and one build is available again.
		Do("wait 1.8");
		Assert.False(s2.isBuilding());
		Assert.Equal(-1, s2.building.transform.localPosition.y);
		Assert.Contains("Build: 1", Do("show"));
		Do("press OnButtonDown");
		Assert.Equal(4, L("lot-s1").lotLvl);
	}

	[Fact]
	public void EarningsAndAbsence() {
		Start("{tutStep:-1,time:" + Ago(10) + "}", "lot-s1 5 32x009");
		DlgStub d = NavController.CurrentDialog();
		Assert.Equal("Welcome Back!", d.title);
		// The dialog's data holds the coins paid for the time away; Collect adds that plus up to
		// one second of earnings.
		double coins = Player.coins, away = (double)d.data;
		Assert.Contains("[1: Collect]", Do("show"));
		Do("dialog 1");
		Assert.InRange(Player.coins, coins + away, coins + away + Player.earnRate);
		coins = Player.coins;
		Do("wait 1");
		// One second of waiting is allowed between 0.8 and 1.5 seconds of earnings because of
		// frame timing.
		Assert.InRange(Player.coins, coins + Player.earnRate * .8, coins + Player.earnRate * 1.5);
		Assert.Contains("Rate: " + Math.Round(Player.earnRate) + "/sec", Do("show"));
	}

	[Fact]
	public void LotInfo() {
		Start("{tutStep:-1}", "lot-s1 7 32x013");
		string o = Do("tap lot-s1", "show");
		Assert.Equal("Building Focus", Menu());
		// A built lot's info shows its name, level, earnings per second and demand, and it has no
		// Buy button.
		Assert.Contains("Title: Log Cabin; Info: lvl 7 / [coin]" + Hud.PreSufStr(L("lot-s1").EarningsForSeconds(1)) + "/sec / Residential demand: Normal", o);
		Assert.DoesNotContain("BuyTapped", o);
		Do("key Escape");
		Assert.Null(Menu());
	}

	[Fact]
	public void SpecialLots() {
		Start("{tutStep:-1,coins:1e6}", "lot-s1 5 32x009");
		Assert.Contains("Title: 1 Wind Turbine; Info: lvl 1 / Population limit: 10,000 / Earning per lot: [coin]10/sec", Do("tap lot-power", "show"));
		Do("key Escape");
		Assert.Contains("up to 15 min", Do("tap lot-bank", "show"));
		double coins = Player.coins;
		// With no bank building past level 2 (for this upgrade only), none is left to build next.
		DSO bank = BuildingDefs.infoWithFab("32x022");
		// BuildingDefs is static and shared by every test, so the bank's range is put back right
		// after the press, before anything else reads it.
		bank["lvl"] = "1-2";
		Do("press UpgradeTapped");
		bank["lvl"] = "1-100";
		Assert.Equal(2, L("lot-bank").lotLvl);
		// The coins spent are the upgrade cost less up to 500 earned while it happens.
		Assert.InRange(coins - Player.coins, 31622 - 500, 31623);
		Assert.Contains("up to 30 min", Do("show"));
		Assert.Contains("the button is disabled", Do("press UpgradeTapped"));
		// After a one-second investment, bankEarn must lie between 0.2 and 0.4 of the earning
		// rate.
		Do("press InvestTapped", "wait 1");
		Assert.InRange(City.bankEarn, Player.earnRate * .2, Player.earnRate * .4);
		Do("press CollectTapped");
		Assert.Null(Menu());
		DlgStub d = NavController.CurrentDialog();
		Assert.Equal("Investment Profit", d.title);
		coins = Player.coins + (double)d.data;
		Do("dialog 1");
		// After the profit is collected, bankEarn is set to double.MinValue, which the test reads
		// as no investment running.
		Assert.Equal(double.MinValue, City.bankEarn);
		Assert.InRange(Player.coins, coins, coins + Player.earnRate);
		// Each of the other special lots opens its own menu when tapped, and Escape closes it.
		foreach (string[] p in new[] { new[] { "cityhall", "Upgrade List" }, new[] { "parking", "Car List" }, new[] { "airport", "Plane List" }, new[] { "port", "Boat List" } }) {
			Do("tap lot-" + p[0]);
			Assert.Equal(p[1], Menu());
			Do("key Escape");
			Assert.Null(Menu());
		}
	}

	[Fact]
	public void Upgrades() {
		Start("{tutStep:-1,coins:1e6,bux:100}");
		string o = Do("press UpgradesButtonTapped", "show");
		Assert.Contains("Title: Property Tax; Desc: Building earning increased by 10%; Count: 0/50", o);
		// City 1 lists tier 1 only.
		Assert.DoesNotContain("Housing Tax", o);
		double coins = Player.coins;
		Do("press HandleUpgradeButton 0");
		// Buying Property Tax (ltax0) once adds .1 to AllLotMult and costs about 25 coins.
		Assert.Equal(1, UpgradeDefs.uCounts["ltax0"]);
		Assert.Equal(.1, UpgradeDefs.GetVar(UpgradeVar.AllLotMult), 6);
		Assert.InRange(coins - Player.coins, 24, 26);
		Assert.Contains("Count: 1/50", Do("show"));
		Assert.Contains("Title: Epic Upgrades", Do("press EpicTabTapped", "show"));
		Do("press HandleUpgradeButton 0");
		Assert.Equal(1, UpgradeDefs.uCounts["ebmult"]);
		// The first epic upgrade, ebmult, costs 14 of the 100 bux and adds .25 to EpicBankCapMult.
		Assert.Equal(86, Player.bux);
		Assert.Equal(.25, UpgradeDefs.GetVar(UpgradeVar.EpicBankCapMult), 6);
		Assert.Contains("Title: City Hall Upgrades", Do("press NormalTabTapped", "show"));
	}

	[Fact]
	public void Cars() {
		// Every lot is at level 5 and coins are 1e6, so the purchase is affordable.
		Start("{tutStep:-1,coins:1e6}", AllLots(1, 5));
		GameObject car = BuyFirst("lot-parking", c => c.roadCars);
		Assert.Equal(1, City.carsUnlocked);
		// The car costs 13330, less up to 2000 earned during the purchase and the wait.
		Assert.InRange(1e6 - Player.coins, 13330 - 2000, 13330);
		Car c = car.GetComponent<Car>();
		// SpawnCoin gives the car a pickup at once instead of waiting for one.
		c.SpawnCoin();
		TapPickup(car, c.HasCoin, .5, 1);
	}

	[Fact]
	public void Boats() {
		Start("{tutStep:-1,coins:1e9}", AllLots(1, 5));
		GameObject boat = BuyFirst("lot-port", c => c.boats);
		Assert.Equal(1, City.boatsUnlocked);
		// The boat is moved under the view centre so that the tap lands on it.
		ToViewCentre(boat);
		TapPickup(boat, boat.GetComponent<Boat>().HasCoin, 15, 10);
	}

	[Fact]
	public void Planes() {
		// pgift0 x2: a coin pays twice 15 seconds of earnings.
		Start("{tutStep:-1,coins:1e6,upgrades:{pgift0:2}}", AllLots(1, 5));
		GameObject plane = BuyFirst("lot-airport", c => c.airPlanes);
		Assert.Equal(1, City.planesUnlocked);
		Assert.InRange(1e6 - Player.coins, 570025 - 2000, 570025);
		// Tapped just after a menu closes, flying across the view: the touch lands where it is by then.
		Do("press MenuButtonTapped", "key Escape");
		ToViewCentre(plane);
		plane.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, -1));
		TapPickup(plane, plane.GetComponent<Airplane>().HasCoin, 30, 10);
		// Past the scroll box it starts again from an edge, with a new pickup.
		plane.transform.position += Vector3.right * 1e4f;
		Do("wait 0.1");
		ToViewCentre(plane);
		TapPickup(plane, plane.GetComponent<Airplane>().HasCoin, 30, 10);
	}

	[Fact]
	public void Missions() {
		Start("{tutStep:-1,mission:0,missionProg:4}", "lot-s1 3 32x009");
		// Progress 4 of mission 0 becomes 5 of 5 with one build.
		Do("press OnButtonDown");
		Assert.True(MissionDefs.IsMissionComplete());
		// The mission button pulses.
		Assert.NotEqual(Vector3.one, Hud.instance.missionButton.transform.localScale);
		Assert.Contains("Progress: 5 / 5", Do("press MissionsButtonTapped", "show"));
		Do("press ClaimTapped");
		// Claiming pays 5 bux, moves on to mission 1 and closes the menu.
		Assert.Equal(5, Player.bux);
		Assert.Equal(1, MissionDefs.curMission);
		Assert.Null(Menu());
		// A mission index equal to the number of missions means none is left, so the button shows
		// Missions Completed.
		Start("{tutStep:-1,mission:" + MissionDefs.missions.Count + "}");
		Do("press MissionsButtonTapped");
		Assert.StartsWith("Missions Completed|", Dlg());
	}

	[Fact]
	public void NextCityAndWrap() {
		Start("{tutStep:-1}", "lot-s1 5 32x009");
		Do("press LevelButtonTapped");
		Assert.StartsWith("Insufficient Population|", Dlg());
		// With every lot at level 5 and the upgrades, the population is enough to move on.
		Start("{tutStep:-1,upgrades:{ltax0:3,eirate:1}}", AllLots(1, 5));
		Do("press LevelButtonTapped");
		Assert.StartsWith("Congratulations!|", Dlg());
		Do("dialog 1");
		Assert.Equal(2, Player.cityLvl);
		Assert.Contains("City Name: Peanut Park", Do("show"));
		// The new city starts with twice the starting coins (checked to 0 decimals), every
		// ordinary lot back at level 1 and the ordinary upgrades cleared, while the epic eirate
		// upgrade still counts.
		Assert.Equal(Player.StartCoins * 2, Player.coins, 0);
		Assert.All(City.instance.lots.Where(l => !l.IsSpecial()), l => Assert.Equal(1, l.rawLotLvl));
		Assert.Equal(0, UpgradeDefs.GetVar(UpgradeVar.AllLotMult));
		Assert.Equal(1, UpgradeDefs.GetVar(UpgradeVar.EpicIEMult));
		// The last city wraps back to the first with keys.
		Start("{tutStep:-1,cityLvl:8}", AllLots(8, 5));
		Do("press LevelButtonTapped");
		Assert.Contains("all 8 cities", Dlg());
		Do("dialog 1");
		// Two dialogs follow in turn: the wrap notice, then the keys earned. After the second, the
		// player is back in city 1 with one completion.
		Assert.Contains("You earned 509 keys", Do("show"));
		Do("dialog 1");
		Assert.Equal(509, Player.keys);
		Assert.Equal(1, Player.cityLvl);
		Assert.Equal(1, Player.completions);
		Assert.Contains("City Name: Cactus Town", Do("show"));
	}

	[Fact]
	public void Keys() {
		Start("{tutStep:-1}");
		Do("press KeysButtonTapped");
		// In a new city with nothing built, no keys can be collected yet, so the button opens a
		// dialog instead of the menu.
		Assert.StartsWith("0 Keys Earned!|", Dlg());
		Start("{tutStep:-1,cityLvl:3}", AllLots(3, 5));
		// City 3 with every lot at level 5 earns 13 keys. Collecting them resets to city 1, counts
		// a completion and opens the Building Shop.
		Assert.Contains("+13", Do("press KeysButtonTapped", "show"));
		Assert.Equal("KeyCollectMenu", Menu());
		Do("press CollectTapped");
		Assert.Equal(13, Player.keys);
		Assert.Equal(1, Player.cityLvl);
		Assert.Equal(1, Player.completions);
		Assert.Equal("Building Shop", Menu());
	}

	[Fact]
	public void BuildingShop() {
		Start("{tutStep:-1,keys:5}");
		string o = Do("press MenuButtonTapped", "press BuildingsTapped", "show");
		Assert.Equal("Building Shop", Menu());
		int n = BuildingDefs.BuildingInfoList(true).Count;
		// The shop's locked count and its "1 of n" pager both come from BuildingInfoList(true).
		Assert.Contains("Locked (" + n + ")", o);
		Assert.Contains("1 of " + n, o);
		// The first entry can't be unlocked with 5 keys.
		Assert.Contains("the button is disabled", Do("press UpgradeTapped"));
		Assert.Contains("2 of " + n, Do("press RightTapped", "show"));
		// Pressing left twice from entry 2 goes past entry 1 and wraps to entry n.
		Assert.Contains(n + " of " + n, Do("press LeftTapped", "press LeftTapped", "show"));
		Player.keys = 1000;
		Do("press RightTapped", "press UpgradeTapped");
		string fab = Assert.Single(Player.buildings.Keys);
		double cost = 1000 - Player.keys;
		// Unlocking costs ten keys times the first number of the building's level range; a range
		// of "6-100" would cost 60 keys. The cost is also added to keysSpent.
		Assert.Equal(10 * int.Parse(((string)BuildingDefs.infoWithFab(fab)["lvl"]).Split('-')[0]), cost);
		Assert.Equal(cost, Player.keysSpent);
		Assert.Contains("Unlocked (1)", Do("press UnlockedTabTapped", "show"));
		Assert.Contains((string)BuildingDefs.infoWithFab(fab)["name"], Do("show"));
		Do("press CloseTapped");
		Assert.Equal("MainMenu", Menu());
	}

	[Fact]
	public void Boosts() {
		Start("{tutStep:-1,bux:60}", "lot-s1 5 32x009");
		Do("press BoostsButtonTapped", "press DoubleTimeTapped");
		Assert.Null(Menu());
		// Double Time lasts about 600 seconds at twice the game speed, so the HUD shows 9:5x left.
		Assert.InRange(Player.boostLeft, 590, 600);
		Assert.Equal(2, Time.timeScale);
		Assert.Contains("Time Left: 9:5", Do("show"));
		// Setting the remaining time to 0.2 s makes it run out within the half-second wait.
		Player.boostLeft = .2;
		Do("wait 0.5");
		Assert.StartsWith("Double Time Expired!|", Dlg());
		Do("dialog 1");
		Assert.Equal(1, Time.timeScale);
		double coins = Player.coins;
		Do("press BoostsButtonTapped", "press FF1Tapped");
		Assert.Equal(10, Player.bux);
		// FF1 costs 50 of the 60 bux and pays between 600 and 601 seconds of earnings at once.
		Assert.InRange(Player.coins - coins, Player.earnRate * 600, Player.earnRate * 601);
		Assert.Contains("the button is disabled", Do("press FF2Tapped"));
	}

	[Fact]
	public void MainMenu() {
		Start("{tutStep:-1}");
		Do("press MenuButtonTapped");
		Assert.Equal("MainMenu", Menu());
		// Each setting is toggled once in one run of commands, and its output is kept to find the
		// opened URL.
		string o = Do("press HandleMusicBtn", "press HandleSFXBtn", "press HandleVideoBtn", "press HandleNoteBtn", "press HandleImmersiveBtn", "press HandleShadowsBtn", "press GamesTapped", "press SocialTapped");
		Assert.True(NBSoundManager.isMusicMuted && NBSoundManager.isSFXMuted && NBAdManager.adsDisabled && NBNotificationManager.notesDisabled);
		Assert.False(Screen.fullScreen);
		Assert.Equal(1, PlayerPrefs.GetInt("immersiveDisabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("shadowsDisabled"));
		Assert.Equal(LightShadows.None, GameObject.Find("Sun").GetComponent<Light>().shadows);
		// The games button opens exactly one URL, and the social button writes to player.log in
		// the data folder.
		Assert.Contains("[opened] " + Assert.Single(Application.openedURLs), o);
		Assert.Contains("Social: achievements", File.ReadAllText(DataFile("player.log")));
		// A second press turns music back on, so the buttons toggle.
		Do("press HandleMusicBtn");
		Assert.False(NBSoundManager.isMusicMuted);
		Assert.Contains("Player ID: / " + NBSync.playerID, Do("press CloudTapped", "show"));
		Do("press CloseTapped", "press MenuButtonTapped", "press ShopTapped");
		Assert.StartsWith("Shop Closed|", Dlg());
		Do("dialog 1", "press MenuButtonTapped", "press BuildingsTapped");
		Assert.Equal("Building Shop", Menu());
		// Advance moves to city 2, which shows its tutorial tip.
		Do("press CloseTapped", "press AdvanceTapped");
		Assert.Equal(2, Player.cityLvl);
		Assert.Equal("TutFocus", Menu());
		Do("press CloseTapped", "press MenuButtonTapped", "press HandleResBtn");
		// The resolution button sets the screen width to 720 from the 1080 Start sets, and the
		// main camera must stay active.
		Assert.Equal(720, Screen.width);
		Assert.True(Camera.main != null && Camera.main.gameObject.activeSelf);
		Do("press CloseTapped");
		Assert.Null(Menu());
	}

	[Fact]
	public void BuxShop() {
		Start("{tutStep:-1}");
		Do("press BuxButtonTapped");
		Assert.StartsWith("Shop Closed|", Dlg());
		Assert.Null(Menu());
	}

	[Fact]
	public void PhotoMode() {
		Start("{tutStep:-1}");
		Do("press BokehButtonTapped");
		Assert.False(Hud.instance.gameObject.activeSelf);
		Assert.True(BokehCanvas.instance.gameObject.activeSelf);
		// Photo mode hides the HUD and tilts the camera to 15 degrees.
		Assert.Equal(15, Camera.main.transform.eulerAngles.x, 2);
		// The bars letterbox the 1080×1920 screen: (1 − 1080/1920) / 2 = 0.21875 of the height for
		// the bottom bar.
		Assert.Equal((1 - 1080f / 1920) / 2, BokehCanvas.instance.botBarRT.anchorMax.y, 4);
		// Each press tilts 5 degrees down, from 15 back up to 45.
		Do("press HandleRotateButton");
		float x = Mathf.Round(Camera.main.transform.eulerAngles.x);
		Assert.Contains(x, new[] { 10f, 45f });
		Assert.Contains("Tilt: " + x, Do("show"));
		// After the 1.3-second wait the shutter has written a file under "shared" in the data
		// folder, which starts with the PNG signature bytes.
		Do("press HandleShutterButton", "wait 1.3");
		byte[] png = File.ReadAllBytes(NBShareManager.lastSharedPath);
		Assert.StartsWith(DataFile("shared"), NBShareManager.lastSharedPath);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Do("press HandleDoneButton");
		Assert.True(Hud.instance.gameObject.activeSelf);
		Assert.False(BokehCanvas.instance.gameObject.activeSelf);
		// Done brings back the HUD and the camera tilt of 30 degrees.
		Assert.Equal(30, Camera.main.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void Tutorial() {
		// boff0 x5: constructions take the shortest time, a second.
		Start("{upgrades:{boff0:5}}");
		Assert.Equal("TutFocus", Menu());
		// A new player's tutorial moves one step with each action it asks for, and each step shows
		// a new tip.
		Do("press CloseTapped", "tap lot-s1", "press BuyTapped");
		Assert.Equal(1, Player.tutStep);
		Assert.Equal("TutFocus", Menu());
		Do("press CloseTapped", "wait 1.8");
		Assert.Equal(2, Player.tutStep);
		Assert.Equal("TutFocus", Menu());
		Do("press CloseTapped", "press HandleTutorialButton");
		Assert.Equal("TutFocus", Menu());
		Do("press CloseTapped", "press OnButtonDown", "wait 1.8", "press OnButtonDown", "wait 1.8");
		Assert.Equal(3, Player.tutStep);
		Do("press CloseTapped", "tap lot-cityhall", "press HandleUpgradeButton 0", "press CloseTapped");
		Assert.Equal(4, Player.tutStep);
		// The coins are raised so that the car purchase in the next step is affordable.
		Player.coins = 1e6;
		Do("press CloseTapped", "tap lot-parking", "press HandleUpgradeButton 0", "press CloseTapped");
		Assert.Equal(5, Player.tutStep);
		Do("press CloseTapped");
		// After the last tip, tutStep becomes -1 and the tutorial button is gone from the HUD.
		Assert.Equal(-1, Player.tutStep);
		Assert.DoesNotContain("HandleTutorialButton", Do("show"));
	}

	[Fact]
	public void Gifts() {
		Start("{tutStep:-1}");
		// Gifts are queued by kind and amount: k for keys, b for bux, c for coins.
		Do("gift k:3", "gift b:5");
		// Delivered at the next start, then on resume.
		Start();
		Assert.Contains("sent you 3 Keys", Dlg());
		Do("dialog 1");
		Assert.Contains("sent you 5 Bux", Dlg());
		// A coin gift sent while the game runs arrives after a pause and resume.
		Do("dialog 1", "gift c:100", "pause", "resume");
		Assert.Contains("sent you 100 Coins", Dlg());
		double coins = Player.coins;
		Do("dialog 1");
		Assert.Equal(3, Player.keys);
		Assert.Equal(5, Player.bux);
		Assert.Equal(coins + 100, Player.coins, 6);
	}

	[Fact]
	public void PauseResume() {
		Start("{tutStep:-1}", "lot-s1 5 32x009");
		// The HUD's frame rate is worked out once a second: just after, most of a second goes by.
		Hud.avgFPS = 0;
		// Waits until the HUD has worked out a frame rate, so the count starts just after it.
		while (Hud.avgFPS == 0) {
			Do("wait 0.1");
		}
		Do("wait 0.7");
		Do("pause");
		string save = PlayerPrefs.GetString("save");
		// Pausing stores the save in PlayerPrefs with the current coins, schedules exactly one
		// Bank Full notification and writes the same JSON to the cloud save file for the player's
		// ID.
		Assert.Equal(Player.coins, (double)Newtonsoft.Json.Linq.JObject.Parse(save)["coins"]);
		Assert.Contains("Bank Full!", Assert.Single(NBNotificationManager.scheduled));
		Assert.Equal(save, File.ReadAllText(DataFile("server/saves/" + NBSync.playerID + ".json")));
		double coins = Player.coins;
		// Sleeps for real time, not game time, so 2.1 seconds pass as time away.
		System.Threading.Thread.Sleep(2100);
		Do("resume");
		// Resuming cancels the notification that was scheduled.
		Assert.Empty(NBNotificationManager.scheduled);
		// Its frames over the time they took, the pause included.
		Assert.InRange(Hud.avgFPS, 1, 15);
		// Two seconds away pay 10% of their earnings; frames add a little.
		Assert.InRange(Player.coins - coins, Player.earnRate * .2 + .01, Player.earnRate * .6);
	}

	[Fact]
	public void RegisterUrl() {
		Start("{tutStep:-1}");
		// A code with no save file is refused with a dialog.
		Do("url city://register/NOPE");
		Assert.StartsWith("Code Not Registered|", Dlg());
		// Registering needs a save file for the code in the server saves folder.
		File.WriteAllText(DataFile("server/saves/ABCD1234.json"), "{\"coins\":777.0,\"tutStep\":-1}");
		// The URL's path and code are in lower case and mixed case, and still register the file
		// written as ABCD1234.
		Do("dialog 1", "url city://Register/abcd1234");
		Assert.StartsWith("Code Registered|", Dlg());
		Do("dialog 1");
		Assert.Equal("ABCD1234", NBSync.playerID);
		// Pulled on resume: the main scene loads again with it, and it is what the game saves.
		Do("pause", "resume", "wait 0.3");
		Assert.Equal(777, Player.coins);
		Do("quit");
		Start();
		Assert.Equal(777, Player.coins);
	}

	[Fact]
	public void SaveAndLoad() {
		Start("{tutStep:-1,coins:5000,bux:7,keys:3,keysSpent:1,pig:4,boostLeft:100,cityLvl:2,completions:2,buildings:{'64x017':1},"
			+ "cars:1,planes:1,boats:1,bankEarn:1,mission:4,missionProg:1}");
		// Buys s1, then the first upgrade (Property Tax, so AllLotMult is .1), then closes the
		// menu; the lot's level and building are kept to compare after the reload.
		Do("tap lot-s1", "press BuyTapped", "press UpgradesButtonTapped", "press HandleUpgradeButton 0", "key Escape");
		Lot s1 = L("lot-s1");
		string fab = s1.buildingInfo["fab"];
		int lvl = s1.lotLvl;
		Assert.Contains("bye", Do("quit"));
		// Leaving the app pauses it: the game saves and pushes to the cloud.
		Assert.True(File.Exists(DataFile("server/saves/" + NBSync.playerID + ".json")));
		double coins = Player.coins;
		Start();
		Assert.Equal(lvl, L("lot-s1").lotLvl);
		Assert.Equal(fab, (string)L("lot-s1").buildingInfo["fab"]);
		// Coins may grow by up to 100 from earnings between quitting and starting again.
		Assert.InRange(Player.coins, coins, coins + 100);
		Assert.Equal(7, Player.bux);
		Assert.Equal(-1, Player.tutStep);
		Assert.Equal(.1, UpgradeDefs.GetVar(UpgradeVar.AllLotMult), 6);
		// The rest as saved (the tier 1 upgrade added 1 to pig); boost and investment run on.
		Assert.Equal(new double[] { 3, 1, 5, 2, 2, 1, 1, 1, 1, 4, 1 }, new double[] { Player.keys, Player.keysSpent, Player.pig, Player.cityLvl, Player.completions,
			Player.buildings["64x017"], City.carsUnlocked, City.planesUnlocked, City.boatsUnlocked, MissionDefs.curMission, MissionDefs.curMissionProg });
		Assert.InRange(Player.boostLeft, 50, 100);
		Assert.True(City.bankEarn >= 1);
	}

	[Fact]
	public void Escape() {
		Start("{tutStep:-1}");
		// Escape leaves photo mode and closes the main menu. With a dialog open it neither closes
		// the dialog nor quits.
		Do("press BokehButtonTapped", "key Escape");
		Assert.True(Hud.instance.gameObject.activeSelf);
		Do("press MenuButtonTapped", "key Escape");
		Assert.Null(Menu());
		Do("press BuxButtonTapped", "key Escape");
		Assert.NotNull(Dlg());
		Assert.False(Application.quitRequested);
		Do("dialog 1");
		// With nothing open, Escape quits the game, and the save then holds the current coins.
		Assert.Contains("the game quit", Do("key Escape"));
		Assert.True(Application.quitRequested);
		Assert.Equal(Player.coins, (double)Newtonsoft.Json.Linq.JObject.Parse(PlayerPrefs.GetString("save"))["coins"]);
	}

	[Fact]
	public void DoubleTimeDemoAndBuilderBots() {
		// Six lots built, two empty: a build offers the free demo.
		Start("{tutStep:-1,upgrades:{boff0:5}}", AllLots(1, 3).Take(6).ToArray());
		Do("press OnButtonDown");
		Assert.StartsWith("Double Time Demo|", Dlg());
		Do("dialog 1");
		Assert.InRange(Player.boostLeft, 590, 600);
		Assert.Equal(2, Time.timeScale);
		// Builder Bots build on their own: 11-5 s sped up 3x.
		Start("{tutStep:-1,upgrades:{boff0:5,ab11:5,botsp:20}}", "lot-s1 3 32x009");
		// Within 0.3 s the bots start a build (level 4) and show their bar. Three seconds later
		// that build is done (level 5).
		Do("wait 0.3");
		Assert.Equal(4, L("lot-s1").lotLvl);
		Assert.True(Hud.instance.autoBarBGGO.activeSelf);
		Do("wait 3");
		Assert.Equal(5, L("lot-s1").lotLvl);
	}

	[Fact]
	public void CameraDragAndPinch() {
		Start("{tutStep:-1}");
		// A touch that moves less than minDrag is a tap; further, it drags the view and opens nothing.
		TouchCamera.CenterOn(L("lot-s1").transform.position);
		// The lot was centred, so a 10-point drag lands on it as a tap and opens its info; 30
		// points drags instead.
		Do("drag 10 0");
		Assert.Equal("Building Focus", Menu());
		Do("key Escape");
		Vector3 at = TouchCamera.LookingAtXZ();
		Do("drag 30 0");
		Assert.Null(Menu());
		Assert.InRange((TouchCamera.LookingAtXZ() - at).magnitude, 4, 40);
		// Dragged far, the view stops at the scroll box.
		Do("drag 0 -900", "drag 0 -900", "wait 1");
		Vector3 max = City.instance.maxScroll;
		Near(max.x, TouchCamera.LookingAtXZ().x, 1e-3);
		Near(max.z, TouchCamera.LookingAtXZ().z, 1e-3);
		// A pinch zooms out past 500 (no shadows there) and in to its limit.
		Do("pinch 0.25", "wait 0.1");
		Near(520, Camera.main.orthographicSize);
		Assert.Equal(LightShadows.None, GameObject.Find("Sun").GetComponent<Light>().shadows);
		Do("pinch 100");
		// A 100× pinch is cut off at the zoom-in limit, an orthographic size of 65.
		Assert.Equal(65, Camera.main.orthographicSize);
	}
}
