/*
 * Keeps the heads-up display in step with the static Player and City state and opens the game's
 * full-screen menus. Each frame Update rewrites the resource, population and build labels. It also
 * enables the build button, fades the floating text, samples FPS, pulses any button flagged to
 * attract attention and shows the boost timer. The static Show* methods open at most one menu at a
 * time, tracked in showingMenu: they instantiate a prefab from Resources under this canvas and
 * hide the main buttons. A menu closes by clearing showingMenu and calling HideButtons(false), as
 * KeyCollectMenu does. The level button and its dialog callbacks advance the city, wrap back to
 * city 1 after the last one and award keys there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Runs in the editor too: LateUpdate rescales the canvas there, while Update and UpdatePop return
/// early unless the game is playing.
/// </summary>
[ExecuteInEditMode]
public class Hud : MonoBehaviour
{
	public TextMeshProUGUI cnameText;
	public TextMeshProUGUI popText;
	public TextMeshProUGUI coinText;
	public TextMeshProUGUI buxText;
	public TextMeshProUGUI earnText;
	public TextMeshProUGUI buildText;
	public TextMeshProUGUI floatText;
	public TextMeshProUGUI lvlText;
	public TextMeshProUGUI fpsText;
	public TextMeshProUGUI keyText;
	public GameObject boostTimeBG;
	public TextMeshProUGUI boostTimeText;

	public RectTransform lvlBarFill;
	public RectTransform autoBarFill;
	public GameObject autoBarBGGO;

	/// <summary>
	/// Captured in Start so UpdatePop can restore the bar's color after turning it green at the
	/// population limit.
	/// </summary>
	private Color origLvlFillColor;

	public Button levelButton;
	public Button keyButton;
	public Button buxButton;
	public Button upgradesButton;
	public Button boostsButton;
	public Button missionButton;
	public Button menuButton;
	public Button buildButton;
	public Button tutorialButton;

	/// <summary>
	/// Set in Start; ScaleCanvas and FloatText both depend on it, so neither works before Start.
	/// </summary>
	private RectTransform canvasRT;
	private RectTransform floatRT;

	/// <summary>
	/// DateTime ticks of the latest HideButtons call, whether hiding or showing.
	/// </summary>
	public long lastToggleTicks;
	/// <summary>
	/// The single open menu; while it is non-null most Show* methods do nothing, so every close
	/// path must set it back to null.
	/// </summary>
	public GameObject showingMenu;

	/// <summary>
	/// Read every Update, which calls NBUtils.Attract again each frame while a flag stays true.
	/// </summary>
	private bool attractMission;
	private bool attractLvl;
	private bool attractBuild;
	private bool attractUpgrades;

	/// <summary>
	/// Set in Awake, so static callers see a null instance until this component has awoken.
	/// </summary>
	public static Hud instance;

	/// <summary>
	/// Starts at 30 and is replaced about once a second by Update's measurement.
	/// </summary>
	public static float avgFPS = 30;

	/// <summary>
	/// Keys are "Upgrades", "EpicUpgrades", "Cars", "Planes" and "Boats"; these menus are hidden
	/// and reactivated instead of rebuilt, until ClearMenuCache destroys them.
	/// </summary>
	private Dictionary<string, GameObject> menuCache = new Dictionary<string, GameObject>();

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		Canvas canv = gameObject.GetComponent<Canvas>();
		canvasRT = canv.gameObject.GetComponent<RectTransform>();
		floatRT = floatText.GetComponent<RectTransform>();

		// Scales first so the rects measured below reflect the final canvas size.
		ScaleCanvas();

		instance = this;
		coinText.text = CoinStr();
		buxText.text = BuxStr();
		earnText.text = RateStr();

		origLvlFillColor = lvlBarFill.gameObject.GetComponent<Image>().color;

		lastFrameCalc = DateTime.Now.Ticks;

		Rect canvasRect = NBUtils.RectTransformToScreenSpace(canvasRT);
		Debug.Log("ScreenPixelRect: " + canvasRect);

		Rect buildBtnRect = NBUtils.RectTransformToScreenSpace(buildButton.GetComponent<RectTransform>());
		Debug.Log("BtnPixelRect: " + buildBtnRect);
		// Converts the build button's height from the canvas rect's scale to screen pixels: a
		// 100-high button in a 1000-high canvas rect on a 2000-pixel screen gives 200.
		Hud.BotHudHeight = buildBtnRect.height * Screen.height / canvasRect.height;
		Debug.Log("BotHudHeight: " + BotHudHeight);
	}

	public static void ClearMenuCaches()
	{
		instance.ClearMenuCache();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
	}

	/// <summary>
	/// A touch that has just begun is tested by its finger id; a touch in any other phase, or no
	/// touch, falls through to the pointer-less overload.
	/// </summary>
	public static bool IsPointerOverUI()
	{
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
					Debug.Log("Touched the UI");
					return true;
				}

				return false;
			}
		}

		return EventSystem.current.IsPointerOverGameObject();
	}



	public void BuxButtonTapped()
	{
		ShowIAPShop();
	}

	/// <summary>
	/// True only sets the flag and Update does the pulsing; false also calls UnAttract at once so
	/// the button returns to rest.
	/// </summary>
	public void SetMissionAttract(bool attract)
	{
		attractMission = attract;

		if (!attract) {
			NBUtils.UnAttract(missionButton.gameObject);
		}
	}

	public void SetLvlAttract(bool attract)
	{
		attractLvl = attract;

		if (!attract) {
			NBUtils.UnAttract(levelButton.gameObject);
		}
	}

	public void SetBuildAttract(bool attract)
	{
		attractBuild = attract;

		if (!attract) {
			NBUtils.UnAttract(buildButton.gameObject);
		}
	}

	public void SetUpgradesAttract(bool attract)
	{
		attractUpgrades = attract;

		if (!attract) {
			NBUtils.UnAttract(upgradesButton.gameObject);
		}
	}

	/// <summary>
	/// The canvas is always 800 units wide with a height that keeps the screen's aspect, scaled so
	/// 800 units span the orthographic camera's full width. Example: size 5 at 1920x1080 gives
	/// width 8.89, height 800*1080/1920 = 450 (integer division) and scale 17.78/800, about 0.022.
	/// </summary>
	private void ScaleCanvas()
	{
		float orthoWidth = Camera.main.orthographicSize * Screen.width / Screen.height;
		canvasRT.sizeDelta = new Vector2(800, 800 * Screen.height / Screen.width);
		float canvasScale = orthoWidth * 2 / 800;
		canvasRT.transform.localScale = new Vector3(canvasScale, canvasScale, canvasScale);
	}

	/// <summary>
	/// Viewport coordinates from 0 to 1 are multiplied by the canvas size to get the anchored
	/// position; alpha resets to 1 so a new call restarts any fade in progress.
	/// </summary>
	public static void FloatText(string text, Vector3 pos)
	{
		instance.floatText.text = text;
		Vector3 viewportPos = Camera.main.WorldToViewportPoint(pos);
		instance.floatRT.anchoredPosition = new Vector2(viewportPos.x * instance.canvasRT.sizeDelta.x, viewportPos.y * instance.canvasRT.sizeDelta.y);
		instance.floatText.alpha = 1;
		instance.floatRT.gameObject.SetActive(true);
	}


	/// <summary>
	/// Reflects the interactable state Update sets each frame.
	/// </summary>
	public static bool IsBuildEnabled()
	{
		return instance.buildButton.interactable;
	}

	/// <summary>
	/// Written once in Start from the build button's measured height.
	/// </summary>
	public static float BotHudHeight;

	int fCount;
	long lastFrameCalc;
	// Update is called once per frame
	void Update()
	{
		if (!Application.isPlaying) {
			return;
		}

		// update city name
		cnameText.text = City.cityNames[Player.cityLvl - 1];

		// update coins
		coinText.text = CoinStr();

		// update bux
		buxText.text = BuxStr();

		// update earn rate
		earnText.text = RateStr();
		
		// update keys
		keyText.text = KeyStr();

		// The labels above index cityNames with cityLvl - 1, so the level is 1-based.
		UpdatePop();

		// update build prompt
		buildText.text = BuildStr();

		// A build is allowed while fewer constructions are under way than the city level: at level
		// 3 a third construction may start, but not a fourth.
		if (City.instance != null && City.instance.constructionCount() < Player.cityLvl) {
			buildButton.interactable = true;
		}
		else {
			buildButton.interactable = false;
		}

		if (floatText.IsActive()) {
			// Dividing by timeScale keeps the fade at about one second and the drift at 30 units
			// per second of real time whatever the game speed.
			floatText.alpha -= 1 * Time.deltaTime / Time.timeScale;
			floatRT.Translate(0,30 * Time.deltaTime / Time.timeScale, 0);
			if (floatText.alpha <= 0) {
				floatText.gameObject.SetActive(false);
			}
		}

		++fCount;
		// Measures over windows of at least one second of wall-clock time instead of per frame.
		if (DateTime.Now.Ticks - lastFrameCalc >= TimeSpan.TicksPerSecond) {
			// Frames are divided by the elapsed seconds (ticks over one second), in long
			// arithmetic, so the result is truncated to a whole number.
			Hud.avgFPS = fCount * TimeSpan.TicksPerSecond / (DateTime.Now.Ticks - lastFrameCalc);
			fpsText.text = Mathf.RoundToInt(avgFPS) + " FPS";
			lastFrameCalc = DateTime.Now.Ticks;
			fCount = 0;
		}

		if (attractMission) {
			NBUtils.Attract(missionButton.gameObject);
		}

		if (attractLvl) {
			NBUtils.Attract(levelButton.gameObject);
		}

		if (attractBuild) {
			NBUtils.Attract(buildButton.gameObject);
		}

		if (attractUpgrades) {
			NBUtils.Attract(upgradesButton.gameObject);
		}

		// Boost time is cut to whole seconds before formatting.
		if (Player.boostLeft > 0) {
			boostTimeText.gameObject.SetActive(true);
			boostTimeText.text = NBUtils.secondsToString((long)(Player.boostLeft));
		}
		else {
			boostTimeText.gameObject.SetActive(false);
		}
		boostTimeBG.SetActive(boostTimeText.gameObject.activeSelf);

		// Escape quits only with no menu and no dialog open, saving first; inside menus their own
		// handlers use Escape to close.
		if (Input.GetKeyDown(KeyCode.Escape) && showingMenu == null && NavController.CurrentDialog() == null) {
			Player.Save();
			Application.Quit();
		}
	}
	#region UI handling
	public void UpdatePop()
	{
		if (!Application.isPlaying) {
			return;
		}

		// update pop
		popText.text = PopStr();

		// update city lvl
		lvlText.text = Player.cityLvl.ToString();
		// With no city yet there is no population to fill the bar from, as PopStr shows 0.
		if (City.instance == null) {
			return;
		}

		// Fill width is population over the current level's limit, capped at 1 so an overshoot
		// keeps the bar full.
		lvlBarFill.anchorMax = new Vector2(Mathf.Min(1, (float)(City.instance.GetPopulation() / City.popLimits[Player.cityLvl-1])), 1);

		// update lvl prompt 
		if (City.instance.GetPopulation() >= City.popLimits[Player.cityLvl - 1]) {
			lvlBarFill.gameObject.GetComponent<Image>().color = Color.green;

			// The level button only pulses for the very first level-up: city 1, no keys held and
			// none ever spent.
			if (Player.keys == 0 && Player.keysSpent == 0 && Player.cityLvl == 1)
				SetLvlAttract(true);
		}
		else {
			SetLvlAttract(false);
			lvlBarFill.gameObject.GetComponent<Image>().color = origLvlFillColor;
		}
	}

	/// <summary>
	/// Zero hides the bar and empties the fill; other values set the fill's right anchor, capped at
	/// 1.
	/// </summary>
	public void UpdateAutoBar(float percent)
	{
		if (percent == 0) {
			autoBarBGGO.SetActive(false);
			autoBarFill.anchorMax = new Vector2(0, autoBarFill.anchorMax.y);
		}
		else {
			autoBarBGGO.SetActive(true);
			autoBarFill.anchorMax = new Vector2(Mathf.Min(1, percent), autoBarFill.anchorMax.y);
		}
	}

	/// <summary>
	/// Only the label changes; UpdatePop rewrites it from Player.cityLvl on the next frame.
	/// </summary>
	public void SetCityLvl(int lvl)
	{
		lvlText.text = lvl.ToString();
	}

	void LateUpdate()
	{
		// Rescaling every frame follows resolution or orientation changes.
		ScaleCanvas();
	}

	/// <summary>
	/// Example: 2.5e9 gives log10 9.4, truncated to 9, divided by 3 to 3, so "Billion" or "B".
	/// Thousands (group 1) get no suffix, matching PreSufStr, which prints them in full.
	/// </summary>
	public static string NumSuffix(double num, bool longVer = false)
	{
		// Reset so unmatched groups, including 11 and above (1e33 and up), return empty.
		suf = string.Empty;
		// digitGroups counts groups of three digits, so 1e6 gives 2 ("M") and 1e9 gives 3. Below a million
		// there is no suffix. Zero or a negative number gives a non-finite logarithm, so the cast
		// result is undefined.
		digitGroups = (int)Mathf.Log10((float)num) / 3;

		if (longVer) {
			switch (digitGroups) {
				case 2:
					suf = "Million";
					break;
				case 3:
					suf = "Billion";
					break;
				case 4:
					suf = "trillion";
					break;
				case 5:
					suf = "quadrillion";
					break;
				case 6:
					suf = "quintillion";
					break;
				case 7:
					suf = "sextillion";
					break;
				case 8:
					suf = "septillion";
					break;
				case 9:
					suf = "octillion";
					break;
				case 10:
					suf = "nonillion";
					break;
				default:
					break;
			}
		}
		else {
			switch (digitGroups) {
				case 2:
					suf = "M";
					break;
				case 3:
					suf = "B";
					break;
				case 4:
					suf = "t";
					break;
				case 5:
					suf = "q";
					break;
				case 6:
					suf = "Q";
					break;
				case 7:
					suf = "s";
					break;
				case 8:
					suf = "S";
					break;
				case 9:
					suf = "o";
					break;
				case 10:
					suf = "n";
					break;
				default:
					break;
			}
		}
		
		return suf;
	}

	public static string PreSufStr(double num)
	{
		// Must use the same grouping as NumSuffix so the mantissa matches its suffix. Example:
		// 2,500,000 gives digitGroups 2, so the output is "2.50" and the suffix is M.
		digitGroups = (int)Mathf.Log10((float)num) / 3;
		// Below a million the value prints whole with group separators, e.g. 45,300.7 becomes
		// "45,301".
		if (digitGroups < 2) {
			return num.ToString("n0");
		}
		else {
			return (num / Mathf.Pow(10, digitGroups * 3)).ToString("n2");
		}
	}

	/// <summary>
	/// Scratch fields shared by NumSuffix and PreSufStr and overwritten on every call; neither
	/// keeps state between calls.
	/// </summary>
	static string suf;
	static int digitGroups;

	/// <summary>
	/// TextMeshPro rich text: a sprite icon, the number, then the suffix drawn smaller and tinted.
	/// </summary>
	private string PopStr()
	{
		if (City.instance == null) {
			return "<sprite=0>0";
		}

		return "<sprite=0>" + PreSufStr(City.instance.GetPopulation()) + "<size=-10><color=#6282a3>" + NumSuffix(City.instance.GetPopulation());
	}

	private string CoinStr()
	{
		// Coins use the spelled-out suffix, unlike the other counters.
		return "<sprite=1>" + PreSufStr(Player.coins) + "<size=-10><color=#6282a3>" + NumSuffix(Player.coins, true);
	}

	private string BuxStr()
	{
		return "<sprite=2>" + PreSufStr(Player.bux) + NumSuffix(Player.bux);
	}

	private string RateStr()
	{
		// Scaled by timeScale to show the effective rate: 200 per second at timeScale 2 shows
		// 400/sec.
		return PreSufStr(Player.earnRate * Time.timeScale) + "<color=#6282a3>" + NumSuffix(Player.earnRate * Time.timeScale) + "/sec";
	}

	private string KeyStr()
	{
		if (City.instance == null) {
			return "+0";
		}

		return "+" + City.instance.KeysEarned();
	}

	/// <summary>
	/// Order matters: no city shows a fixed price, no lot levels shows the red land prompt,
	/// otherwise free build slots floored at 0.
	/// </summary>
	private string BuildStr()
	{
		if (City.instance == null) {
			return "<sprite=1>1,000";
		}

		if (City.instance.totalLotLvls == 0) {
			return "<color=#ff3a2b>Buy Land!";
		}

		return "Build: " + Mathf.Max(0, Player.cityLvl - City.instance.constructionCount());
	}

	/// <summary>
	/// Hiding also clears the touch camera's touches so a gesture begun before the menu opened does
	/// not carry on beneath it. The tutorial button only returns while tutStep lies from 0 to
	/// LastTutStep.
	/// </summary>
	public void HideButtons(bool hide = true)
	{
		lastToggleTicks = DateTime.Now.Ticks;

		if (hide && TouchCamera.instance != null) {
			TouchCamera.instance.ClearTouches();
		}

		levelButton.gameObject.SetActive(!hide);
		keyButton.gameObject.SetActive(!hide);
		buxButton.gameObject.SetActive(!hide);
		upgradesButton.gameObject.SetActive(!hide);
		boostsButton.gameObject.SetActive(!hide);
		missionButton.gameObject.SetActive(!hide);
		menuButton.gameObject.SetActive(!hide);
		buildButton.gameObject.SetActive(!hide);

		tutorialButton.gameObject.SetActive(Player.tutStep >= 0 && Player.tutStep <= TutorialFocus.LastTutStep && !hide);

		if (!hide) {
			NBSoundManager.PlaySound("Close");
		}
	}

	/// <summary>
	/// Ignored while another menu is open; special lots use their own prefab and focus component.
	/// </summary>
	public static void ShowBuildingFocus(Lot lot)
	{
		Debug.Log("Hud.ShowBuildingFocus()");
		if (instance.showingMenu != null) {
			return;
		}

		// Sent to the build button's component before the focus opens.
		instance.buildButton.gameObject.GetComponent<BuildButton>().OnButtonUp();

		if (lot.IsSpecial()) {
			GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Special Building Focus")) as GameObject;
			// Passing false keeps the prefab's local layout instead of its world position when
			// parented to the canvas.
			tMenu.transform.SetParent(instance.gameObject.transform, false);
			tMenu.GetComponent<SpecialBuildingFocus>().SetLot(lot);
		}
		else {
			GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Building Focus")) as GameObject;
			tMenu.transform.SetParent(instance.gameObject.transform, false);
			tMenu.GetComponent<BuildingFocus>().SetLot(lot);
		}

		instance.HideButtons(true);
	}

	public void HandleTutorialButton()
	{
		ShowCurrentTutStep();
	}

	public static void ShowCurrentTutStep()
	{
		if (instance.showingMenu != null) {
			// The tutorial replaces whatever menu is open instead of being blocked by it. A cached
			// menu is only hidden, as its own close does, so it opens again later.
			if (instance.menuCache.ContainsValue(instance.showingMenu)) {
				instance.showingMenu.SetActive(false);
			} else {
				DestroyImmediate(instance.showingMenu);
			}
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/TutFocus")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);

		instance.HideButtons(true);
	}

	/// <summary>
	/// KeyCollectMenu and HandleKeysDlg open this with true right after a reset.
	/// </summary>
	public static void ShowBuildingShop(bool lockedCat)
	{
		Debug.Log("Hud.ShowBuildingShop(" + lockedCat + ")");

		if (instance.showingMenu != null) {
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Building Shop")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);
		tMenu.GetComponent<BuildingShop>().InitCategory(lockedCat);

		instance.HideButtons(true);
	}

	/// <summary>
	/// When IAP is unavailable only a dialog shows and showingMenu stays null.
	/// </summary>
	public static void ShowIAPShop()
	{
		if (instance.showingMenu != null) {
			return;
		}

		if (!NBUnityIAPManager.IsAvailable()) {
			NavController.ShowDialog("Shop Closed", "The shop is currently unavailable. Please try again later!", string.Empty, "Continue", null, null, null);
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/ShopMenu")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);

		instance.HideButtons(true);
	}

	public static void ShowMissionFocus(DSO m)
	{
		Debug.Log("Hud.ShowMissionFocus()");
		if (instance.showingMenu != null) {
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/MissionFocus")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);
		tMenu.GetComponent<MissionFocus>().SetMission(m);
		instance.HideButtons(true);
	}

	public static void ShowMainMenu()
	{
		Debug.Log("Hud.ShowMainMenu()");
		if (instance.showingMenu != null) {
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/MainMenu")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);

		instance.HideButtons(true);
	}

	public static void ShowCloudMenu()
	{
		Debug.Log("Hud.ShowCloudMenu()");
		if (instance.showingMenu != null) {
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/CloudMenu")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);

		instance.HideButtons(true);
	}

	public static void ShowBoostMenu()
	{
		Debug.Log("Hud.ShowBoostMenu()");
		if (instance.showingMenu != null) {
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/BoostMenu")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);

		instance.HideButtons(true);
	}

	public static void ShowPrestigeMenu()
	{
		Debug.Log("Hud.ShowPrestigeMenu()");
		if (instance.showingMenu != null) {
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/KeyCollectMenu")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);

		instance.HideButtons(true);
	}

	/// <summary>
	/// With repop true this may replace an open menu, which is hidden rather than destroyed.
	/// upgradeMade resets on every opening, while Populate(false) runs only when the list is first
	/// built.
	/// </summary>
	public static void ShowUpgradeList(bool repop = false)
	{
		if (instance.showingMenu != null && !repop) {
			return;
		}

		UpgradeList.upgradeMade = false;

		if (instance.showingMenu != null)
			instance.showingMenu.SetActive(false);

		if (instance.menuCache.ContainsKey("Upgrades")) {
			instance.showingMenu = instance.menuCache["Upgrades"];
			instance.showingMenu.SetActive(true);
		}
		else {
			GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Upgrade List")) as GameObject;
			tMenu.GetComponent<UpgradeList>().Populate(false);
			tMenu.transform.SetParent(instance.gameObject.transform, false);
			instance.menuCache["Upgrades"] = tMenu;
		}

		instance.HideButtons(true);
		NBSoundManager.PlaySound("CityHall");
	}

	/// <summary>
	/// Has no open-menu guard: the current menu is always hidden, and the same prefab is populated
	/// in its epic form under a separate cache key.
	/// </summary>
	public static void ShowEpicUpgradeList()
	{
		if (instance.showingMenu != null)
			instance.showingMenu.SetActive(false);

		if (instance.menuCache.ContainsKey("EpicUpgrades")) {
			instance.showingMenu = instance.menuCache["EpicUpgrades"];
			instance.showingMenu.SetActive(true);
		}
		else {
			GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Upgrade List")) as GameObject;
			tMenu.GetComponent<UpgradeList>().Populate(true);
			tMenu.transform.SetParent(instance.gameObject.transform, false);
			instance.menuCache["EpicUpgrades"] = tMenu;
		}

		instance.HideButtons(true);
		NBSoundManager.PlaySound("CityHall");
	}

	/// <summary>
	/// Plays the horn whether the list is new or reactivated from the cache.
	/// </summary>
	public static void ShowCarList()
	{
		if (instance.showingMenu != null) {
			return;
		}

		if (instance.menuCache.ContainsKey("Cars")) {
			instance.showingMenu = instance.menuCache["Cars"];
			instance.showingMenu.SetActive(true);
			// As the list's Start does at the first opening: only a car bought in this one counts.
			CarList.carUnlocked = false;
		}
		else {
			GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Car List")) as GameObject;
			tMenu.transform.SetParent(instance.gameObject.transform, false);
			instance.menuCache["Cars"] = tMenu;
		}

		instance.HideButtons(true);
		NBSoundManager.PlaySound("Horn");
	}

	public static void ShowPlaneList()
	{
        if (instance.showingMenu != null) {
            return;
        }

		if (instance.menuCache.ContainsKey("Planes")) {
			instance.showingMenu = instance.menuCache["Planes"];
			instance.showingMenu.SetActive(true);
		}
		else {
			GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Plane List")) as GameObject;
			tMenu.transform.SetParent(instance.gameObject.transform, false);
			instance.menuCache["Planes"] = tMenu;
		}

		instance.HideButtons(true);
		NBSoundManager.PlaySound("airport");
    }

	public static void ShowBoatList()
	{
		if (instance.showingMenu != null) {
			return;
		}

		if (instance.menuCache.ContainsKey("Boats")) {
			instance.showingMenu = instance.menuCache["Boats"];
			instance.showingMenu.SetActive(true);
		}
		else {
			GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Boat List")) as GameObject;
			tMenu.transform.SetParent(instance.gameObject.transform, false);
			instance.menuCache["Boats"] = tMenu;
		}

		instance.HideButtons(true);
		NBSoundManager.PlaySound("ship");
	}

	/// <summary>
	/// Not cached: a new building list is instantiated on each opening.
	/// </summary>
	public static void ShowBuildingList()
	{
		if (instance.showingMenu != null) {
			return;
		}

		GameObject tMenu = instance.showingMenu = Instantiate(Resources.Load("Prefabs/Building List")) as GameObject;
		tMenu.transform.SetParent(instance.gameObject.transform, false);

		instance.HideButtons(true);
	}
	#endregion

	#region Event handlers
	/// <summary>
	/// Dereferences City.instance without a null check, so it needs a city. Example: a limit of
	/// 2,500,000 reads "2.50 Million". Button index 1 ("Next City") reaches HandleNextCityDlg.
	/// </summary>
	public void LevelButtonTapped()
	{
		// see if we can go to the next level
		double popNeeded = City.popLimits[(Player.cityLvl - 1)];
		if (City.instance.GetPopulation() < popNeeded) {
			NavController.ShowDialog("Insufficient Population", "You must reach a population of " + PreSufStr(popNeeded) + ' ' + NumSuffix(popNeeded, true) + " to advance to the next city!", String.Empty, "Continue", null, null, null);
		}
		else {
			NBSoundManager.PlaySound("cheer");
			NavController.ShowDialog("Congratulations!", (Player.cityLvl == City.popLimits.Length) ? "You've made it through all " + City.popLimits.Length + " cities! Continue back to City 1!" : "You've reached the population needed to advance to the next city!", "Cancel", "Next City", HandleNextCityDlg, null, null);
		}
	}

	/// <summary>
	/// Acts only on button 1. From the last city it records a completion and reads the keys while
	/// the finished city is still current. Coins become StartCoins times the new level, so city 3
	/// starts with three times city 1's amount.
	/// </summary>
	public void HandleNextCityDlg(int btnIndex, DlgStub dlg)
	{
		if (btnIndex == 1) {
			int citiesCount = City.popLimits.Length;
			bool showKeyDlg = false;
			int keysEarned = 0;

			// see if we won the game
			if (Player.cityLvl == citiesCount) {
				showKeyDlg = true;
				keysEarned = City.instance.KeysEarned();
				++Player.completions;
			}

			// increment level
			++Player.cityLvl;

			// see if we're done the game, if so, bounce back to lvl 1
			if (Player.cityLvl > citiesCount) {
				// Passing the last city wraps to city 1.
				Player.cityLvl = 1;
			}

			// reset coins
			Player.coins = Player.StartCoins * Player.cityLvl;
			Player.earnRate = 0;
			UpgradeDefs.ClearCounts();

			// advance city
			City.instance.Advance();

			// show key dlg
			if (showKeyDlg) {
				// The key count travels as the dialog's data and HandleKeysDlg casts it back to
				// int.
				NavController.ShowDialog(String.Empty, "You earned <b>" + keysEarned.ToString("n0") + " keys</b> by completing all " + citiesCount + " cities!\nKeys unlock new Buildings which boost all earnings!", String.Empty, "Collect", HandleKeysDlg, keysEarned, "key");
			}
		}
	}

	/// <summary>
	/// Adds the keys, resets to city 1 and advances the city again, then opens the building shop
	/// with its locked category.
	/// </summary>
	private void HandleKeysDlg(int btnIndex, DlgStub stub)
	{
		if (btnIndex == 1) {
			Player.keys += (int)stub.data;
			Player.coins = Player.StartCoins;
			Player.cityLvl = 1;
			Player.earnRate = 0;
			UpgradeDefs.ClearCounts();

			// advance city
			City.instance.Advance();

			// show shop
			ShowBuildingShop(true);

			NBSoundManager.PlaySound("cheer");
		}
	}

	/// <summary>
	/// Zero potential keys gives an explanatory dialog; otherwise KeyCollectMenu opens through
	/// ShowPrestigeMenu.
	/// </summary>
	public void KeysButtonTapped()
	{
		int potKeys = City.instance.KeysEarned();
		if (potKeys == 0) {
			NavController.ShowDialog("0 Keys Earned!", "Earn keys by advancing to the next city!", String.Empty, "Continue", null, null, null);
		}
		else {
			ShowPrestigeMenu();
		}
	}

	public void ClearMenuCache() {
		// The hidden menus go with the cache, so they don't pile up in the scene.
		foreach (GameObject m in menuCache.Values) {
			// Destroy takes effect at the end of the frame, while the dictionary empties at once.
			Destroy(m);
		}
		menuCache.Clear();
	}

	public void MissionsButtonTapped()
	{
		// CurrentMission returning null means every mission is done.
		if (MissionDefs.CurrentMission() == null) {
			NavController.ShowDialog("Missions Completed", "Congratulations, you've completed every mission!", String.Empty, "Continue", null, null, null);
		}
		else {
			ShowMissionFocus(MissionDefs.CurrentMission());
		}
	}

	public void MenuButtonTapped()
	{
		// The sound plays even when ShowMainMenu returns early because a menu is open.
		NBSoundManager.PlaySound("Close");
		ShowMainMenu();
	}

	public void UpgradesButtonTapped()
	{
		if (instance.showingMenu != null) {
			return;
		}

		ShowUpgradeList();
	}

	public void BokehButtonTapped()
	{
		City.instance.ToggleBokeh();
	}

	public void BoostsButtonTapped()
	{
		ShowBoostMenu();
	}

	public void BuildButtonTapped()
	{
		Debug.Log("BuildButtonTapped()");
		if (instance.showingMenu != null) {
			return;
		}

		// Ignored while a menu is open; otherwise the build goes through City.DoBuildingUpgrade.
		City.instance.DoBuildingUpgrade(true, null, false);
    }
	#endregion
}
