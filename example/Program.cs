/*
 * Lets a person drive the game from typed lines while it runs in real time. Boot resets the
 * engine, registers the cities, builds the main scene and runs the first frames. Run reads input
 * on a background thread into a queue, and its loop does one of two things each pass: it carries
 * out a waiting command or it runs one frame, so the game keeps running between commands. Execute
 * points the shared writer used by Say at a buffer for the length of one command, which also
 * catches the notices printed by the frames that command runs. Commands that touch the screen
 * first pass CityFree, then feed fake touches to Input and run a few frames so the game reacts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The start: does the engine's part. Builds the main scene, serves the stand-in cities, runs
/// frames in real time (about 30 fps) and carries out typed commands (see README.md).
/// </summary>
public static class CityHost {

	/// <summary>
	/// Target length of one frame: about 33.3 ms. Frame sleeps away whatever part of it is left.
	/// </summary>
	const float FrameTime = 1 / 30f;
	/// <summary>
	/// Starts as the null writer, so anything Say prints before Boot or Run sets a writer goes
	/// nowhere.
	/// </summary>
	static TextWriter writer = TextWriter.Null;
	static DateTime lastFrame;
	static bool paused;
	/// <summary>
	/// lastDlg and lastMenu hold what Notices saw last, so each dialog or menu is reported once as
	/// it opens.
	/// </summary>
	static DlgStub lastDlg;
	static GameObject lastMenu;
	/// <summary>
	/// Cursors into EngineHost.exceptions and Application.openedURLs: the number of entries already
	/// printed.
	/// </summary>
	static int errors, urls;
	// The HUD's own texts and buttons (menus open as its children).
	static TextMeshProUGUI[] hudTexts;
	/// <summary>
	/// Searched in Press after the open menu's buttons and before the photo canvas's buttons.
	/// </summary>
	static Button[] hudButtons;
	/// <summary>
	/// Set by quit or by the game quitting. Run, RunFor, Frames and Frame all stop on it.
	/// </summary>
	public static bool Done { get; private set; }

	public static void Main() {
		Console.WriteLine("City host. Commands: wait S | tap NAME | press METHOD [N] | dialog N | key Escape | pause | resume | url URL | gift ITEM | drag DX DY | pinch F | show | scene | quit");
		Boot(Console.Out);
		Run(Console.In, Console.Out);
	}

	/// <summary>
	/// Resets the engine, serves the cities, builds the main scene and runs the first frames (the
	/// city loads); notices go to output.
	/// </summary>
	public static void Boot(TextWriter output = null) {
		writer = output ?? TextWriter.Null;
		EngineHost.Reset();
		NavController.Clear();
		CityBuilder.RegisterCities();
		// EngineHost gets BuildScene as well as having it called here, so the engine holds the
		// scene builder too.
		EngineHost.buildScene = BuildScene;
		BuildScene();
		paused = Done = false;
		lastDlg = null;
		lastMenu = null;
		errors = urls = 0;
		// Resets the frame clock so the time spent booting is not treated as the first frame's
		// delta.
		lastFrame = DateTime.Now;
		Frames(5);
	}

	public static void BuildScene() {
		// First: its Awake loads the save; its Start instantiates the city.
		new GameObject("GameState").AddComponent<GameState>();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		// Must match the angle CityBuilder uses to place each city in view. If this rotation
		// changes alone, the lots end up off screen.
		cam.transform.rotation = Quaternion.Euler(30, 45, 0);
		cam.AddComponent<Camera>().orthographic = true;
		cam.AddComponent<TouchCamera>();
		GameObject fx = new GameObject("Effects");
		fx.transform.SetParent(cam.transform, false);
		fx.AddComponent<VignetteAndChromaticAberration>();
		fx.AddComponent<TiltShift>().enabled = false;

		new GameObject("Sun").AddComponent<Light>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject hud = Instantiate("Hud");
		// Passing true also gathers inactive children. Press can then report that a button is "not
		// shown" instead of saying it does not exist.
		hudTexts = hud.GetComponentsInChildren<TextMeshProUGUI>(true);
		hudButtons = hud.GetComponentsInChildren<Button>(true);
		Instantiate("BokehCanvas");
	}

	static GameObject Instantiate(string view) {
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + view));
		// Naming the object after the view keeps the "(Clone)" suffix off it.
		go.name = view;
		return go;
	}

	public static void Run(TextReader input, TextWriter output) {
		writer = output;
		BlockingCollection<string> lines = new BlockingCollection<string>();
		// ReadLine blocks, so reading runs on its own thread while the main loop keeps running
		// frames. The end of input marks the queue complete.
		Thread reader = new Thread(() => {
			string l;
			while ((l = input.ReadLine()) != null) {
				lines.Add(l);
			}
			lines.CompleteAdding();
		});
		// A background thread does not keep the process alive once the loop has ended.
		reader.IsBackground = true;
		reader.Start();
		while (!Done) {
			// TryTake does not wait. Lines that are already queued run back to back, and a frame
			// runs only when no line is waiting.
			if (lines.TryTake(out string line)) {
				output.Write(Execute(line));
			} else if (lines.IsCompleted) {
				break;
			} else {
				Frame();
			}
		}
		output.Flush();
	}

	/// <summary>Carries out one command line; returns what it printed.</summary>
	public static string Execute(string line) {
		// The old writer comes back in finally, so it is restored even when a command throws.
		TextWriter prev = writer;
		StringWriter sw = new StringWriter();
		writer = sw;
		try {
			Command(line.Trim());
		} catch (Exception e) {
			// Methods called through reflection, as in Press's fallback, wrap their exceptions.
			// Unwrapping shows the real message.
			if (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			Say("error: " + e.Message);
			Debug.LogError(e.ToString());
		} finally {
			writer = prev;
		}
		return sw.ToString();
	}

	static void Command(string line) {
		if (line.Length == 0 || line.StartsWith("#")) {
			return;
		}
		// Splits into at most two parts. For example, "press BuyTapped 2" gives p[0] "press" and
		// arg "BuyTapped 2".
		string[] p = line.Split(new[] { ' ' }, 2);
		string arg = p.Length > 1 ? p[1].Trim() : "";
		// Only the commands that touch the game are refused while paused. wait, url, gift, show,
		// scene and quit still run.
		if (paused && new[] { "tap", "press", "dialog", "key", "drag", "pinch" }.Contains(p[0])) {
			Say("the app is paused; resume first");
			return;
		}
		switch (p[0]) {
		case "wait":
			// InvariantCulture reads "0.5" the same way under any locale. Text that is not a
			// number throws, and Execute prints it as an error.
			float s = float.Parse(arg, CultureInfo.InvariantCulture);
			RunFor(s);
			Say("waited " + s + " s");
			break;
		case "tap":
			Tap(arg);
			break;
		case "press":
			Press(arg);
			break;
		case "dialog":
			DlgStub d = NavController.CurrentDialog();
			if (d == null) {
				Say("no dialog open");
			} else if (NavController.Press(int.Parse(arg))) {
				Say("pressed \"" + d.buttons[int.Parse(arg)] + "\"");
				Frames(3);
			} else {
				Say("no button " + arg + " on this dialog");
			}
			break;
		case "key":
			// The parse ignores case, so "key escape" works. An unknown key name throws.
			Input.SimulateKeyDown(Enum.Parse<KeyCode>(arg, true));
			Say("key " + arg);
			Frames(3);
			break;
		case "pause":
		case "resume":
			paused = p[0] == "pause";
			EngineHost.Pause(paused);
			// Resets the frame clock so the time spent paused does not become the next frame's
			// delta.
			lastFrame = DateTime.Now;
			Say(paused ? "paused (the app is in the background; no frames run)" : "resumed");
			if (!paused) {
				Frames(3);
			}
			break;
		case "url":
			Say("opening " + arg);
			URLScheme.Open(arg);
			Frames(3);
			break;
		case "gift":
			NBSyncItems.Send(arg, "1");
			Say("gift " + arg + " queued on the gift server; the game checks at start and on resume");
			break;
		case "drag":
			string[] delta = arg.Split(' ');
			// Needs two numbers separated by one space. With fewer, the index throws and the
			// command ends as an error.
			Stroke(new Vector2(float.Parse(delta[0], CultureInfo.InvariantCulture), float.Parse(delta[1], CultureInfo.InvariantCulture)), 1);
			break;
		case "pinch":
			Stroke(Vector2.zero, float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "show":
			Show();
			break;
		case "scene":
			Scene();
			break;
		case "quit":
			// The player leaves the app: it goes to the background (the game saves) and ends.
			if (!paused) {
				EngineHost.Pause(true);
			}
			Say("left the app; bye");
			Done = true;
			break;
		default:
			Say("unknown command: " + p[0]);
			break;
		}
	}

	/// <summary>One frame in real time (nothing runs while paused).</summary>
	public static void Frame() {
		// The part of FrameTime not yet used. Example: 10 ms after the last frame, about 23 ms is
		// left to sleep.
		double left = FrameTime - (DateTime.Now - lastFrame).TotalSeconds;
		if (left > 0) {
			Thread.Sleep(TimeSpan.FromSeconds(left));
		}
		DateTime now = DateTime.Now;
		// As the engine's maximum delta time: a long stall is not paid as one huge frame.
		float dt = Math.Min((float)(now - lastFrame).TotalSeconds, 1 / 3f);
		lastFrame = now;
		// While paused, the clock still advances and the sleep above still paces the loop. Run
		// therefore does not spin, and resuming starts from a fresh time.
		if (paused || Done) {
			return;
		}
		EngineHost.Frame(dt);
		Notices();
	}

	public static void RunFor(float seconds) {
		DateTime end = DateTime.Now.AddSeconds(seconds);
		// A do-while runs at least one frame, even for "wait 0".
		do {
			Frame();
		} while (DateTime.Now < end && !Done);
	}

	public static void Frames(int n) {
		for (int i = 0; i < n && !Done; i++) {
			Frame();
		}
	}

	// Prints a dialog or menu as it opens and a script's exception, and notices the game's quit.
	static void Notices() {
		// Prints only the entries added since the last call.
		for (; errors < EngineHost.exceptions.Count; errors++) {
			Say("[script error] " + EngineHost.exceptions[errors].Message);
		}
		for (; urls < Application.openedURLs.Count; urls++) {
			Say("[opened] " + Application.openedURLs[urls]);
		}
		DlgStub d = NavController.CurrentDialog();
		// Comparing with the dialog seen last keeps an open dialog from printing again on every
		// frame. lastDlg also becomes null once no dialog is shown, so a later dialog is reported
		// when it opens.
		if (d != null && d != lastDlg) {
			Say("[dialog] " + DlgStr(d));
		}
		lastDlg = d;
		GameObject m = Hud.instance != null ? Hud.instance.showingMenu : null;
		// ReferenceEquals compares the references only and skips Unity's overloaded equality.
		if (!ReferenceEquals(m, lastMenu)) {
			Say(m != null ? "[menu] " + m.name.Replace("(Clone)", "") : "[menu closed]");
			lastMenu = m;
		}
		if (Application.quitRequested) {
			Say("the game quit");
			Done = true;
		}
	}

	static bool DialogOpen() {
		if (NavController.IsShowingDialog()) {
			Say("a dialog is open; answer it with dialog N");
		}
		return NavController.IsShowingDialog();
	}

	// No dialog or menu covers the city; waits as a finger would after a menu closes.
	static bool CityFree() {
		if (DialogOpen()) {
			return false;
		}
		if (Hud.instance.showingMenu != null) {
			Say("the menu " + Hud.instance.showingMenu.name.Replace("(Clone)", "") + " covers the city; close it first");
			return false;
		}
		// City ignores lot taps for half a second after a menu closes; a finger is not that fast.
		while ((DateTime.Now.Ticks - Hud.instance.lastToggleTicks) < 5500000) {
			Frame();
		}
		return true;
	}

	// One finger from the screen centre moved by d, or (d zero) two fingers whose distance is
	// multiplied by f; over a few frames, then held a frame and released.
	static void Stroke(Vector2 d, float f) {
		if (!CityFree()) {
			return;
		}
		const int n = 6;
		// c is the screen centre. r is a fifth of the screen width along x, and pinch fingers
		// start at c - r and c + r.
		Vector2 c = new Vector2(Screen.width / 2, Screen.height / 2), r = new Vector2(Screen.width / 5, 0);
		Vector2[] a = new Vector2[n + 2], b = new Vector2[n + 2];
		// There are n + 2 samples. t rises from 0 to 1 over k = 0..n, and the last sample repeats
		// the end point (t stays at 1) to hold it. Example for f = 2: s goes from 1 to 2, so the
		// fingers move from c±r to c±2r and their distance doubles. For a drag, a goes from c to c
		// + d.
		for (int k = 0; k <= n + 1; k++) {
			float t = Math.Min(k, n) / (float)n;
			float s = 1 + (f - 1) * t;
			a[k] = f == 1 ? c + d * t : c - r * s;
			b[k] = c + r * s;
		}
		// An f of exactly 1 chooses the one-finger path, so "pinch 1" is a drag of zero length.
		if (f == 1) {
			Input.SimulateTouch(a);
			Say("dragged " + d.x + "," + d.y);
		} else {
			Input.SimulateTouch(a, b);
			Say("pinched x" + f);
		}
		Frames(n + 4);
	}

	static void Tap(string name) {
		if (!CityFree()) {
			return;
		}
		// Names are matched exactly, and only objects active in the hierarchy count.
		List<Transform> found = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name && t.gameObject.activeInHierarchy).ToList();
		if (found.Count == 0) {
			Say("no active object named " + name);
			return;
		}
		// Prefers one the player sees, then one carrying a coin.
		Transform best = found.OrderBy(t => OnScreen(ScreenPos(t)) ? 0 : 1).ThenBy(t => HasCoin(t) ? 0 : 1).First();
		Vector3 sp = ScreenPos(best);
		if (!OnScreen(sp)) {
			Say(name + " is not where a finger can tap it (screen " + Mathf.RoundToInt(sp.x) + "," + Mathf.RoundToInt(sp.y) + ")");
			return;
		}
		Vector2 at = sp;
		// Two samples at the same point: the finger goes down and comes up without moving.
		Input.SimulateTouch(new[] { at, at });
		Say("tapped " + name + " at " + Mathf.RoundToInt(sp.x) + "," + Mathf.RoundToInt(sp.y));
		Frames(4);
	}

	// A lot is touched where it meets the ground, anything else at its collider's centre.
	static Vector3 ScreenPos(Transform t) {
		BoxCollider bc = t.GetComponentInChildren<BoxCollider>();
		// A lot's collider is lifted by half its height, so its centre would be in the air. A lot
		// is therefore touched at its transform, on the ground.
		Vector3 wp = bc != null && t.GetComponent<Lot>() == null ? bc.transform.TransformPoint(bc.center) : t.position;
		return Camera.main.WorldToScreenPoint(wp);
	}

	static bool OnScreen(Vector3 sp) {
		// z > 0 means the point is in front of the camera. Points over the bottom HUD strip are
		// refused, because the HUD would take the touch.
		return sp.z > 0 && sp.x >= 0 && sp.x < Screen.width && sp.y > Hud.BotHudHeight && sp.y < Screen.height;
	}

	static bool HasCoin(Transform t) {
		Car c = t.GetComponentInParent<Car>();
		Boat b = t.GetComponentInParent<Boat>();
		Airplane a = t.GetComponentInParent<Airplane>();
		return (c != null && c.HasCoin()) || (b != null && b.HasCoin()) || (a != null && a.HasCoin());
	}

	static void Press(string arg) {
		string[] p = arg.Split(' ');
		string method = p[0];
		// Without an index, the first matching button is used.
		int n = p.Length > 1 ? int.Parse(p[1]) : 0;
		if (DialogOpen()) {
			return;
		}
		GameObject menu = Hud.instance.showingMenu;
		// The sets are searched in order: open menu, HUD, photo canvas. The first set that has a
		// match decides, even if the index is too large for it.
		Button[][] sets = {
			menu != null ? menu.GetComponentsInChildren<Button>(true) : new Button[0],
			hudButtons,
			BokehCanvas.instance != null ? BokehCanvas.instance.GetComponentsInChildren<Button>(true) : new Button[0]
		};
		foreach (Button[] set in sets) {
			// Buttons are matched by the name of the method their onClick calls, not by their own
			// name.
			List<Button> btns = set.Where(b => b != null && ButtonMethod(b) == method).ToList();
			if (btns.Count == 0) {
				continue;
			}
			if (n >= btns.Count) {
				Say("only " + btns.Count + " " + method + " button(s)");
				return;
			}
			Button btn = btns[n];
			if (!btn.gameObject.activeInHierarchy) {
				Say(method + ": the button is not shown");
			} else if (!btn.interactable) {
				Say(method + ": the button is disabled");
			} else {
				Say("pressed " + method + (btns.Count > 1 ? " (" + n + " of " + btns.Count + ")" : ""));
				btn.onClick.Invoke();
				Frames(3);
			}
			return;
		}
		// A menu whose view has no such button: its public method.
		if (menu != null) {
			// For example, "press CloseTapped" reaches a menu component's public method with no
			// parameters even when no button calls it.
			foreach (MonoBehaviour mb in menu.GetComponents<MonoBehaviour>()) {
				MethodInfo mi = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (mi != null) {
					Say("called " + mb.GetType().Name + "." + method);
					mi.Invoke(mb, null);
					Frames(3);
					return;
				}
			}
		}
		Say("no button " + method + " here");
	}

	static string ButtonMethod(Button b) {
		return b.onClick.methodName;
	}

	static void Show() {
		Say("HUD: " + Texts(hudTexts));
		Say("  buttons: " + Buttons(hudButtons));
		GameObject menu = Hud.instance.showingMenu;
		if (menu != null) {
			Say("menu " + menu.name.Replace("(Clone)", "") + ": " + Texts(menu.GetComponentsInChildren<TextMeshProUGUI>()));
			Say("  buttons: " + Buttons(menu.GetComponentsInChildren<Button>()));
		}
		if (BokehCanvas.instance != null && BokehCanvas.instance.gameObject.activeInHierarchy) {
			GameObject b = BokehCanvas.instance.gameObject;
			Say("photo mode: " + Texts(b.GetComponentsInChildren<TextMeshProUGUI>()) + "  buttons: " + Buttons(b.GetComponentsInChildren<Button>()));
		}
		DlgStub d = NavController.CurrentDialog();
		if (d != null) {
			Say("dialog " + DlgStr(d));
		}
	}

	static string Texts(TextMeshProUGUI[] texts) {
		return string.Join("; ", texts.Where(t => t.IsActive() && !string.IsNullOrEmpty(t.text))
			.Select(t => t.name + ": " + Clean(t.text)));
	}

	static string Buttons(Button[] btns) {
		return string.Join(", ", btns.Where(b => b.gameObject.activeInHierarchy)
			.Select(b => ButtonMethod(b) + (b.interactable ? "" : " (disabled)")));
	}

	static string DlgStr(DlgStub d) {
		string s = "\"" + Clean(d.title) + "\" " + Clean(d.message);
		// Empty button labels are skipped but keep their index, so the numbers printed still match
		// "dialog N".
		for (int i = 0; i < d.buttons.Length; i++) {
			if (!string.IsNullOrEmpty(d.buttons[i])) {
				s += "  [" + i + ": " + d.buttons[i] + "]";
			}
		}
		return s;
	}

	static void Scene() {
		City city = City.instance;
		if (city == null) {
			Say("no city yet");
			return;
		}
		// cityLvl starts at 1, so it is shifted down by one to index cityNames.
		Say("city " + Player.cityLvl + " " + City.cityNames[Player.cityLvl - 1]);
		Vector3 at = TouchCamera.LookingAtXZ();
		Say("  view: looking at " + Mathf.RoundToInt(at.x) + "," + Mathf.RoundToInt(at.z) + ", zoom " + Mathf.RoundToInt(Camera.main.orthographicSize));
		foreach (Lot l in city.lots.OrderBy(l => l.name)) {
			string b = l.IsEmpty() ? "empty" : (string)l.buildingInfo["name"];
			if (l.isBuilding()) {
				// The construction time left, shown as 0 once the time has passed.
				b = "constructing " + b + " (" + Math.Max(0, (l.constructTime - DateTime.Now).TotalSeconds).ToString("0.0") + " s)";
			}
			// For an ordinary lot, a raw level above 1 means it has been bought: BuildingFocus
			// sells only lots at level 1.
			Say("  " + l.name + " " + l.type + " size " + l.lotSize + " lvl " + l.lotLvl + (!l.IsSpecial() && l.rawLotLvl > 1 ? " owned" : "") + ": " + b);
		}
		Say("  cars: " + Vehicles(city.roadCars));
		Say("  planes: " + Vehicles(city.airPlanes));
		Say("  boats: " + Vehicles(city.boats));
	}

	static string Vehicles(List<GameObject> list) {
		if (list == null || list.Count == 0) {
			return "none";
		}
		// Vehicles destroyed since they were added fail the null check and are left out.
		return string.Join(", ", list.Where(v => v != null).Select(v => {
			string s = v.name;
			if (HasCoin(v.transform)) {
				// A coin counts as bux when one of the vehicle's children has "bux" in its name.
				s += v.GetComponentsInChildren<Transform>().Any(t => t.name.Contains("bux")) ? " [bux]" : " [coin]";
			}
			return s + (OnScreen(ScreenPos(v.transform)) ? "" : " (off screen)");
		}));
	}

	static string Clean(string s) {
		if (s == null) {
			return "";
		}
		// Sprite tags become words. Sprite 1 is the coin and sprite 2 the bux, as in the float
		// texts Airplane shows.
		s = Regex.Replace(s, "<sprite=(\\d+)>", m => {
			switch (m.Groups[1].Value) {
			case "0": return "[pop]";
			case "1": return "[coin]";
			case "2": return "[bux]";
			case "3": return "[off] ";
			case "4": return "[on] ";
			case "5": return "[key]";
			default: return "[icon]";
			}
		});
		// Then the remaining tags are removed, the text is trimmed and its lines are joined with "
		// / ". Example: "Buy\n<sprite=1>5" gives "Buy / [coin]5".
		return Regex.Replace(Regex.Replace(s, "<[^>]*>", "").Trim(), "\\s*\n\\s*", " / ");
	}

	static void Say(string s) {
		// Writes to whichever writer is current. While a command runs, that is Execute's buffer.
		writer.WriteLine(s);
	}
}
