/*
 * Base class for the tests: every test gets a new instance under xUnit, so each has its own
 * temporary data folder. Start writes an optional JSON save into PlayerPrefs and boots the game,
 * and Do runs commands and keeps their output. Dispose then fails the test if the engine recorded
 * exceptions or any output contained "error:", and deletes the folder. Parallel runs are turned
 * off because the game keeps its state in statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh device per test: boots the start, types commands, checks that nothing threw.
public abstract class Play : IDisposable {
	readonly StringBuilder log = new StringBuilder();
	readonly string dir = Directory.CreateTempSubdirectory("city-test").FullName;
	bool played;

	// save: JSON (lenient) of a saved game, null for a new player; lots: "name lvl [fab [zone [secsAgo]]]".
	protected void Start(string save = null, params string[] lots) {
		Application.persistentDataPath = dir;
		Screen.SetResolution(1080, 1920, true);
		// Without a save or lots, the save stored in PlayerPrefs is left as it was.
		if (save != null || lots.Length > 0) {
			JObject j = JObject.Parse(save ?? "{}");
			if (lots.Length > 0) {
				// "lot-s1 3 32x009 - 10" becomes lot-s1: {l: 3, f: "32x009", b: ticks of ten
				// seconds ago minus RefDateTicks}, and "-" skips a field. The zone is stored as
				// the ZoneType number.
				j["lots"] = new JObject(lots.Select(s => {
					string[] p = s.Split(' ');
					JObject l = new JObject { ["l"] = long.Parse(p[1]) };
					if (p.Length > 2 && p[2] != "-") l["f"] = p[2];
					if (p.Length > 3 && p[3] != "-") l["z"] = (long)Enum.Parse<ZoneType>(p[3]);
					if (p.Length > 4) l["b"] = DateTime.Now.AddSeconds(-double.Parse(p[4])).Ticks - GameState.RefDateTicks;
					return new JProperty(p[0], l);
				}));
			}
			PlayerPrefs.SetString("save", j.ToString());
		}
		CityHost.Boot();
		played = true;
	}

	// Every ordinary lot of city n (as the start lays it out) at level lvl with a building.
	protected static string[] AllLots(int n, int lvl) {
		// City n has 6 + n/2 small lots, cycling through three buildings, and 2 + n/4 large ones
		// with 64x013. For n = 1 that is 6 and 2 lots; for n = 8, 10 and 4.
		return Enumerable.Range(1, 6 + n / 2).Select(i => "lot-s" + i + " " + lvl + " " + new[] { "32x009", "32x006", "32x010" }[(i - 1) % 3])
			.Concat(Enumerable.Range(1, 2 + n / 4).Select(i => "lot-l" + i + " " + lvl + " 64x013")).ToArray();
	}

	protected string Do(params string[] cmds) {
		StringBuilder sb = new StringBuilder();
		foreach (string c in cmds) {
			sb.Append(CityHost.Execute(c));
		}
		log.Append(sb);
		return sb.ToString();
	}

	protected static Lot L(string name) {
		return City.instance.lots.First(l => l.name == name);
	}

	protected static string Dlg() {
		DlgStub d = NavController.CurrentDialog();
		return d == null ? null : d.title + "|" + d.message;
	}

	protected static string Menu() {
		GameObject m = Hud.instance.showingMenu;
		return m == null ? null : m.name.Replace("(Clone)", "");
	}

	protected static void Near(double expected, double actual, double rel = 1e-4) {
		// The tolerance is relative plus 1e-9, so an expected 0 must be matched within 1e-9.
		Assert.InRange(actual, expected - Math.Abs(expected) * rel - 1e-9, expected + Math.Abs(expected) * rel + 1e-9);
	}

	protected static string DataFile(string f) {
		return System.IO.Path.Combine(Application.persistentDataPath, f);
	}

	public void Dispose() {
		try {
			// Exceptions only count when Start ran. The finally block deletes the folder even when
			// an assertion fails.
			Assert.False(played && EngineHost.exceptions.Count > 0, string.Join("\n", EngineHost.exceptions));
			Assert.DoesNotContain("error:", log.ToString());
		} finally {
			Directory.Delete(dir, true);
		}
	}
}
