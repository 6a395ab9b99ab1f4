/*
 * Tests of the rules behind the features: each sets up a game with Play.Start, or sets statics
 * directly, then calls game methods such as City.LotPurchasePrice, Lot.EarningsForSeconds,
 * City.DemandStringForZone, UpgradeDefs.LoadCounts, BuildingDefs.randInfo, City.KeysEarned,
 * City.HandleAbsence and Hud's number formatting, and compares the results with values worked out
 * by hand. Near allows a relative error of 1e-4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the features rest on.
public class Rules : Play {

	/// <summary>
	/// owned lists lot strings split on commas, so "" means nothing is owned. With eLCM:2 the same
	/// lot costs 10% less (× .9).
	/// </summary>
	[Theory]
	[InlineData("", "{}", "lot-s1", 2000)]
	[InlineData("", "{}", "lot-l1", 8000)]
	[InlineData("lot-s1 3 32x009", "{}", "lot-s2", 21112.3 - 15000)]
	[InlineData("lot-l1 3 64x013", "{}", "lot-s1", 475913.5 - 15000)]
	[InlineData("lot-s1 3 32x009", "{eLCM:2}", "lot-s2", (21112.3 - 15000) * .9)]
	public void LotPurchasePrice(string owned, string upgrades, string lot, double expected) {
		Start("{tutStep:-1,upgrades:" + upgrades + "}", owned.Split(',', StringSplitOptions.RemoveEmptyEntries));
		Near(expected, City.LotPurchasePrice(L(lot)));
	}

	[Fact]
	public void LotEarnings() {
		// 7 owned units: residential 5/7 earns x0.8 (Very Low demand), the others 1/7 x1.1 (High).
		Start("{tutStep:-1,upgrades:{rtax0:2,btax0:1,stax0:1,ltax0:1,ltax1:1,boff0:2}}",
			"lot-s1 3 32x009 Residential 10", "lot-s2 4 32x006 Business 10", "lot-s3 2 32x010 Service 100", "lot-l1 3 64x012 Residential 10");
		// This factor is shared by every lot's expected earnings.
		double all = 1.1;
		Near((15 + Math.Pow(3, 1.85)) * 1.3 * .8 * all, L("lot-s1").EarningsForSeconds(1));
		Near((20 + Math.Pow(4, 1.85)) * 1.15 * 1.1 * all * 2, L("lot-s2").EarningsForSeconds(2));
		Near((10 + Math.Pow(2, 1.85)) * 2.5 * 1.1 * all, L("lot-s3").EarningsForSeconds(1));
		Near((15 + Math.Pow(3, 1.85)) * 4 * 1.3 * .8 * all * 1.75, L("lot-l1").EarningsForSeconds(1));
		// An empty lot and the power lot earn nothing.
		Assert.Equal(0, L("lot-s4").EarningsForSeconds(1));
		Assert.Equal(0, L("lot-power").EarningsForSeconds(1));
		// Under construction the new level earns 5 a level less.
		Do("press OnButtonDown");
		Assert.True(L("lot-s3").isBuilding());
		Near((10 + Math.Pow(3, 1.85)) * 2.5 * 1.1 * all, L("lot-s3").EarningsForSeconds(1));
		// Built (in a second), it earns the full rate.
		Do("wait 1.5");
		Assert.False(L("lot-s3").isBuilding());
		Near((15 + Math.Pow(3, 1.85)) * 2.5 * 1.1 * all, L("lot-s3").EarningsForSeconds(1));
	}

	[Fact]
	public void TutorialTipOverMenus() {
		// A saved game in the tutorial starts with the tutorial button.
		Start("{tutStep:1}", "lot-s1 2 32x009");
		Assert.Contains("HandleTutorialButton", Do("show"));
		// A building rises under the Car List: the tip replaces it, and the list opens again later.
		Do("tap lot-parking");
		// The building is moved to local y -10 while the Car List is open. During the half-second
		// wait the tutorial reaches step 2, and its tip replaces the list.
		L("lot-s1").building.transform.localPosition = new Vector3(0, -10, 0);
		Do("wait 0.5");
		Assert.Equal(2, Player.tutStep);
		Assert.Equal("TutFocus", Menu());
		Do("press CloseTapped", "tap lot-parking");
		Assert.Equal("Car List", Menu());
	}

	// Lots as "s1 R,l2 B": owned (level 2) in that zone.
	[Theory]
	[InlineData("s1 R,s2 S,s3 S,s4 B,s5 B,s6 B,l1 B,l2 B", "Very High", "Very Low", "High")]
	[InlineData("l1 R,l2 R,s1 S,s2 S,s3 S,s4 S,s5 B,s6 B", "Low", "High", "Normal")]
	public void ZoneDemandBands(string lots, string res, string bus, string serv) {
		// Each entry becomes "lot-s1 2 - Residential": level 2, no building given, zone from its
		// last letter.
		Dictionary<char, string> z = new Dictionary<char, string> { { 'R', "Residential" }, { 'B', "Business" }, { 'S', "Service" } };
		Start("{tutStep:-1}", lots.Split(',').Select(s => "lot-" + s.Split(' ')[0] + " 2 - " + z[s[s.Length - 1]]).ToArray());
		Assert.Equal(new[] { res, bus, serv }, new[] { ZoneType.Residential, ZoneType.Business, ZoneType.Service }.Select(City.DemandStringForZone));
	}

	[Fact]
	public void UpgradeCountsAndEpicReset() {
		Dictionary<string, int> counts = new Dictionary<string, int> { { "ltax0", 3 }, { "ltax2", 1 }, { "eirate", 2 }, { "ecarcost", 2 } };
		// Running LoadCounts twice gives the same values both times, so it sets the counts and
		// does not add to them.
		for (int i = 0; i < 2; i++) {
			// Loading twice does not add up.
			UpgradeDefs.LoadCounts(counts);
			Assert.Equal(1.3, UpgradeDefs.GetVar(UpgradeVar.AllLotMult), 9);
			Assert.Equal(2, UpgradeDefs.GetVar(UpgradeVar.EpicIEMult), 9);
			Assert.Equal(-.1, UpgradeDefs.GetVar(UpgradeVar.EpicCarCostMult), 9);
		}
		Assert.Equal(0, UpgradeDefs.GetVar(UpgradeVar.BusEarnMult));
		// IncVar adds on top of the loaded value: 1.3 + .5 = 1.8.
		UpgradeDefs.IncVar(UpgradeVar.AllLotMult, .5);
		Assert.Equal(1.8, UpgradeDefs.GetVar(UpgradeVar.AllLotMult), 9);
		// A new city clears the ordinary upgrades and keeps the epic ones.
		UpgradeDefs.ClearCounts();
		Assert.Equal(0, UpgradeDefs.uCounts["ltax0"]);
		Assert.Equal(0, UpgradeDefs.uCounts["ltax2"]);
		Assert.Equal(2, UpgradeDefs.uCounts["eirate"]);
		Assert.Equal(0, UpgradeDefs.GetVar(UpgradeVar.AllLotMult));
		Assert.Equal(2, UpgradeDefs.GetVar(UpgradeVar.EpicIEMult), 9);
		Assert.Equal(-.1, UpgradeDefs.GetVar(UpgradeVar.EpicCarCostMult), 9);
		// Loading an empty set clears the epic upgrades too.
		UpgradeDefs.LoadCounts(new Dictionary<string, int>());
		Assert.Equal(0, UpgradeDefs.GetVar(UpgradeVar.EpicIEMult));
	}

	static HashSet<string> Fabs(int size, ZoneType z, int lvl) {
		// Takes 200 random picks and keeps the distinct fabs. A null result is kept as a null
		// entry, so an empty range never yields an empty set.
		return new HashSet<string>(Enumerable.Range(0, 200).Select(i => (string)BuildingDefs.randInfo(size, z, lvl)?["fab"]));
	}

	[Fact]
	public void RandInfoLevelRanges() {
		// With no unlocked buildings, only the built-in ones can be picked.
		Player.buildings = new Dictionary<string, int>();
		// Built in: 64x012 "1-10", 64x015 "2-100".
		Assert.Equal(new[] { "64x012" }, Fabs(64, ZoneType.Residential, 1));
		Assert.Equal(new[] { "64x012", "64x015" }, Fabs(64, ZoneType.Residential, 10).OrderBy(f => f));
		Assert.Equal(new[] { "64x015" }, Fabs(64, ZoneType.Residential, 11));
		Assert.Equal(new[] { "64x015" }, Fabs(64, ZoneType.Residential, 5000));
		Assert.Equal(new[] { "power_16" }, Fabs(128, ZoneType.Power, 16));
		// Power has nothing above level 16, and level 0 gives nothing for any size.
		Assert.Null(BuildingDefs.randInfo(128, ZoneType.Power, 17));
		Assert.Null(BuildingDefs.randInfo(32, ZoneType.Residential, 0));
		// A locked building ("6-100") comes once unlocked, from its level.
		Player.buildings["64x017"] = 1;
		Assert.DoesNotContain("64x017", Fabs(64, ZoneType.Residential, 5));
		Assert.Contains("64x017", Fabs(64, ZoneType.Residential, 6));
		Player.buildings.Clear();
		Assert.DoesNotContain("64x017", Fabs(64, ZoneType.Residential, 6));
	}

	[Fact]
	public void KeysEarned() {
		Start("{tutStep:-1}", AllLots(1, 5));
		// A city with nothing left to earn gives no keys.
		Assert.Equal(0, City.instance.KeysEarned());
		// City 3 at 4000 of 15000: 1 + 4 + round(8 * 0.27) = 7.
		Start("{tutStep:-1,cityLvl:3}", "lot-l1 2 64x013");
		Assert.Equal(7, City.instance.KeysEarned());
		Assert.Contains("Keys: +7", Do("show"));
		UpgradeDefs.LoadCounts(new Dictionary<string, int> { { "eKB", 5 } });
		Assert.Equal(10, City.instance.KeysEarned());
		// City 8 full: 1 + (4 + ... + 128) + 256 = 509, +10% cut to a whole key.
		Start("{tutStep:-1,cityLvl:8,upgrades:{eKB:1}}", AllLots(8, 2));
		Assert.Equal(559, City.instance.KeysEarned());
	}

	[Fact]
	public void AbsenceCappedByBank() {
		Start("{tutStep:-1}", AllLots(1, 4));
		double rate = Player.earnRate;
		Assert.True(rate > 0);
		Func<double, double> away = min => {
			// Reports an absence of min minutes and returns the coins offered by Welcome Back.
			// Pressing 1 collects them, so the next call starts with no dialog open.
			City.instance.HandleAbsence(DateTime.UtcNow.AddMinutes(-min).Ticks);
			DlgStub d = NavController.CurrentDialog();
			Assert.Equal("Welcome Back!", d.title);
			NavController.Press(1);
			return (double)d.data;
		};
		// 10% of the earnings, for up to 15 minutes a bank level.
		Near(rate * 900 * .1, away(120));
		Near(rate * 60 * .1, away(1));
		L("lot-bank").lotLvl = 3;
		Near(rate * 2700 * .1, away(120));
		Near(rate * 600 * .1, away(10));
		// Two ebmult upgrades raise the level-3 cap from 45 to 67 minutes.
		UpgradeDefs.LoadCounts(new Dictionary<string, int> { { "ebmult", 2 } });
		Near(rate * 67 * 60 * .1, away(120));
		// Under a minute: credited at once, no dialog.
		double coins = Player.coins;
		// 59.5 seconds credit 5.9 seconds of earnings (10% of 59), so only whole seconds count.
		City.instance.HandleAbsence(DateTime.UtcNow.AddSeconds(-59.5).Ticks);
		Assert.Null(NavController.CurrentDialog());
		Near(coins + rate * 5.9, Player.coins, 1e-9);
	}

	[Fact]
	public void EveryLotKeySavedAndLoaded() {
		Start("{tutStep:-1,upgrades:{boff0:5}}", "lot-s1 2 32x009 - 10", "lot-s2 3 32x006");
		// s2 (oldest) starts building; the rest is set as a save could hold it.
		Do("press OnButtonDown");
		Lot s1 = L("lot-s1"), s2 = L("lot-s2"), power = L("lot-power");
		string building = s2.buildingInfo["fab"];
		Assert.True(s2.isBuilding());
		// A fixed date makes the saved construct time comparable exactly after the reload.
		DateTime t = new DateTime(2020, 5, 6, 7, 8, 9);
		s1.lotLvl = 7;
		s1.bRot = 90;
		s1.type = ZoneType.Service;
		s1.historical = true;
		s1.constructTime = t;
		// MakeEmpty clears the lot before SetBuilding puts the new building on it, with the
		// rotation and zone set above.
		s1.MakeEmpty();
		s1.SetBuilding(BuildingDefs.infoWithFab("32x013"));
		power.lotLvl = 3;
		power.MakeEmpty();
		power.SetBuilding(BuildingDefs.infoWithFab("power_3"));
		L("lot-bank").lotLvl = 2;
		// Saves explicitly; the bare Start() that follows reloads it.
		Player.Save();
		Start();
		s1 = L("lot-s1");
		Assert.Equal(7, s1.lotLvl);
		Assert.Equal(90, s1.bRot);
		Assert.Equal(ZoneType.Service, s1.type);
		Assert.True(s1.historical);
		Assert.Equal(t, s1.constructTime);
		Assert.Equal("Log Cabin", (string)s1.buildingInfo["name"]);
		Assert.Equal("32x013", s1.building.name);
		Assert.Equal(90, s1.building.transform.localEulerAngles.y, 3);
		// A construction left running is finished on load.
		s2 = L("lot-s2");
		// The construction started earlier is loaded finished, at its new level 4.
		Assert.Equal(4, s2.lotLvl);
		Assert.Equal(building, s2.building.name);
		Assert.False(s2.isBuilding());
		Assert.True(s2.constructTime <= DateTime.Now);
		Assert.Equal(3, L("lot-power").lotLvl);
		Assert.Equal("power_3", L("lot-power").building.name);
		Assert.Equal(2, L("lot-bank").lotLvl);
		Assert.Equal(1, L("lot-s3").rawLotLvl);
		Assert.True(L("lot-s3").IsEmpty());
		Assert.Equal(2000, City.instance.GetPopulation());
	}

	[Theory]
	[InlineData(999999, "999,999", "", "")]
	[InlineData(1e6, "1.00", "M", "Million")]
	[InlineData(3.5e33, "3.50", "", "")]
	public void NumberSuffixes(double n, string pre, string suf, string longSuf) {
		// Below a million, numbers are grouped with commas and get no suffix; 1e6 shows "1.00"
		// with M or Million. 3.5e33 also shows two decimals, but with both suffixes empty.
		Assert.Equal(pre, Hud.PreSufStr(n));
		Assert.Equal(suf, Hud.NumSuffix(n));
		Assert.Equal(longSuf, Hud.NumSuffix(n, true));
	}
}
