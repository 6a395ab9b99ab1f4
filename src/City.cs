/*
 * Runs one loaded city scene as a singleton MonoBehaviour. Awake and Start gather the tagged lots,
 * restore saved lot state and time-away earnings, and set up the camera, lighting and services.
 * Update then handles taps, boost time scaling, earnings, vehicle spawning, the auto-build timer,
 * mission progress and scroll clamping on every frame. Static formulas turn the shared instance's
 * lots and the upgrade variables into population, power, bank, lot and vehicle values. Earnings
 * flow through GetEarnings into DoEarnings for live frames and into HandleAbsence for time away,
 * which the bank level caps. Advance destroys this scene object and instantiates the next city
 * prefab, whose own Awake and Start repeat the setup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityStandardAssets.ImageEffects;

public class City : MonoBehaviour {

	/// <summary>
	/// Running total of coins paid out by DoEarnings and HandleAbsence; this class only ever adds
	/// to it.
	/// </summary>
	public static double totalEarn = 0;
	/// <summary>
	/// double.MinValue works as an "off" marker: DoEarnings adds the invest share only while the
	/// value is above 0. Advance and HandleInvestmentProfitDialog put the marker back.
	/// </summary>
	public static double bankEarn = double.MinValue;

	Ray ray;
	RaycastHit hit;

	private static bool _shadowsDisabled = false;

	/// <summary>
	/// Write-only. It stores the flag and applies it to the Sun light at once. Awake calls it
	/// before Start has assigned dirLight, so the light is looked up lazily here.
	/// </summary>
	public static bool shadowsDisabled
	{
		set
		{
			_shadowsDisabled = value;
			if(instance != null) {
				if(instance.dirLight == null) {
					instance.dirLight = GameObject.Find("Sun").GetComponent<Light>();
				}
				instance.dirLight.shadows = _shadowsDisabled ? LightShadows.None : LightShadows.Hard;
			}
		}
	}

	/// <summary>
	/// A large lot is worth four small lots. This 4:1 weight also appears in lot pricing and zone
	/// demand. Example: 3 small + 2 large owned gives 3*1000 + 2*4000 = 11000 population.
	/// </summary>
	private static double popPerSmallLot = 1000, popPerLargeLot = 4000;

	/// <summary>
	/// Counts of purchased vehicles. GetEarnings pays per unlocked vehicle, and the spawn checks
	/// grow the live lists toward these counts (cars toward carsUnlocked * cityLvl).
	/// </summary>
	public static int carsUnlocked = 0;
	public static int planesUnlocked = 0;
	public static int boatsUnlocked = 0;

	private static double _investRate = .25;
	/// <summary>
	/// The base rate is scaled by the epic upgrade. Example: EpicIEMult 0.2 gives .25 * 1.2 = .3 of
	/// each frame's earnings into bankEarn.
	/// </summary>
	public static double InvestRate
	{
		get
		{
			return _investRate * (1 + UpgradeDefs.GetVar(UpgradeVar.EpicIEMult));
		}
	}

	/// <summary>
	/// Editor-only autoplayer switch. It also makes boosts run at 100x instead of 2x.
	/// </summary>
	public static bool AUTOMATE = false;

	/// <summary>
	/// Start position of each touch, keyed by fingerId. The editor mouse path reuses key 0.
	/// </summary>
	Dictionary <int, Vector3> touchStart;
	DateTime touchStartTime;
	Vector3 touchEnd;

	/// <summary>
	/// Read from Screen.width when the component is constructed. A release closer than this to its
	/// start counts as a tap: 1080 px wide gives 21.6 px.
	/// </summary>
	float minDrag = Screen.width/50f;

	/// <summary>
	/// Coins that DoBuildingUpgrade charges. RefreshBuildCost sets it to 0, and so does each
	/// upgrade after charging.
	/// </summary>
	double nextUpgradeCost = 0;

	int nextLotUpgradeLvl;

	/// <summary>
	/// Non-special lots whose raw level is above 1, split by size (lotSize over 32 is large).
	/// LoadLots and DoBuildingUpgrade recount them; GetPopulation and PowerEarningForTime read
	/// them.
	/// </summary>
	int smallLotsOwned;
	int largeLotsOwned;

	/// <summary>
	/// Demand categories from -2 to 2, written only by CalculateZoneDemands.
	/// </summary>
	int demandRes;
	int demandBus;
	int demandServ;

	/// <summary>
	/// Shares of owned, size-weighted lots per zone, from 0 to 1.
	/// </summary>
	public float percentBus;
	public float percentRes;
	public float percentServ;

	/// <summary>
	/// Sum of level gains above each normal lot's base level 1. PowerLotLimit reads it once the
	/// power lot reaches level 16.
	/// </summary>
	public double totalLotLvls = 0;

	/// <summary>
	/// UtcNow ticks of the last DoEarnings call. HandleAbsence measures the time away from this
	/// value on resume.
	/// </summary>
	long lastEarningsTime;

	long _lastMusicCheckTime;

	long _awakeTime;

	/// <summary>
	/// Starts at 0, so the first auto-build check sees a huge elapsed time and fires at once.
	/// </summary>
	long lastABTime;



	Light dirLight;

	GameObject carContainer;

	public GameObject sceneryGO;

	GameObject[] carSpawns;

	public List<GameObject> roadCars, airPlanes, boats;
	public Lot[] lots;
	public Lot powerLot;
	public Lot bankLot;
	public Lot airLot;
	public Lot boatLot;
	public static City instance;
	/// <summary>
	/// Saved lot data keyed by lot name, set before the scene starts. Start applies it once and
	/// then clears it.
	/// </summary>
	public static Dictionary <string, DSO> loadLots;
	/// <summary>
	/// UTC ticks of the last session's end. 0 means there is no absence to pay out; Start clears it
	/// after use.
	/// </summary>
	public static long loadAbsenceFromTicks;


	// This is in City because that's the scenes at present, until we start showing more scenes to the player for effect
	public static string[] cityNames = { 
		"Cactus Town",		//Survival
		"Peanut Park",		//Begin Boost
		"Greenville",		//Car
		"Dusty Plains",		//Med Pop
		"Palm Island",		//New Boost
		"Empire City",
		"River Ridge",
		"Bit City"
	};
	/// <summary>
	/// Indexed by cityLvl - 1. Start overwrites the current city's entry with its real lot
	/// capacity, e.g. 10 small + 5 large lots gives 30000.
	/// </summary>
	public static double[] popLimits = { 250, 8000, 90000, 560000, 2500000, 10800000, 44100000, 480000000 };


	/// <summary>
	/// One entry per city, in cityNames order; startCameraZoom below runs parallel to it.
	/// </summary>
	private static Vector3[] startCameraPos = {
		new Vector3(-262, 277, -264),  		// map1 (Cactus Town)
		new Vector3(-283, 244, -276), 		 // map2 (Peanut Park)
		new Vector3(-287, 227, -286), 
		new Vector3(-315, 285, -211), 
		new Vector3(-261, 165, -362), 
		new Vector3(-295, 118, -365), 
		new Vector3(-464, 131, -186),
		new Vector3(-24, 332, -423)
	};

	private static float[] startCameraZoom = {
		130, 192, 267, 267, 284, 333, 277, 327
	};
	/// <summary>
	/// Photo mode flag. While it is set, lot taps are ignored and the HUD is hidden.
	/// </summary>
	private bool bokeh = false;

	void Awake() {

		// Keep track of instance.  Static refs to singleton of this object won't be in time to have some vars set right.
		Debug.Log("CITY AWAKE!!!!");
		// Set first, because the shadowsDisabled setter below reads instance.
		instance = this;

		// For whatever reason camera is moving around a bit after scene load, even when the camera start is basically on top of the scroll center.
		TouchCamera.ClearVelocities();

		// Not sure if this matters
		Application.targetFrameRate = 30;

		// This makes for less lag after suspend.  Probably because application becomes temporarily "not comming from suspend" or something
		// Physics are also disabled in the project settings, so there is literally no player activity allowed during fixedupdate
		Time.fixedDeltaTime = 10f;

		// We want to start the game in non-immersive 16:9
		bool immersiveDisabled = false;

		// Without a saved preference the game starts fullscreen; a stored 1 turns that off.
		if(PlayerPrefs.HasKey("immersiveDisabled")) {
			immersiveDisabled = PlayerPrefs.GetInt("immersiveDisabled") == 1;
		}

		Screen.fullScreen = !immersiveDisabled;

		if(PlayerPrefs.HasKey("shadowsDisabled")) {
			shadowsDisabled = PlayerPrefs.GetInt("shadowsDisabled") == 1;
		}

		// Marker objects in the scene, when present, override the default scroll bounds declared
		// at the end of the class.
		GameObject minScrollGO = GameObject.Find("minScroll");
		if(minScrollGO != null) {
			minScroll = minScrollGO.transform.position;
		}

		GameObject maxScrollGO = GameObject.Find("maxScroll");
		if(maxScrollGO != null) {
			maxScroll = maxScrollGO.transform.position;
		}
		
		Debug.Log("minScroll: " + minScroll);
		Debug.Log("maxScroll: " + maxScroll);

		// OPTIMIZE 
		// Disable receiveShadows for static models to reduce extraneous draw culling & per-pixel depth calcs
		GameObject objRoot = GameObject.Find("Objects Root");
		// Needs a scene object named "Objects Root". Shadow reception is turned off before static
		// batching combines the meshes.
		foreach(MeshRenderer mr in objRoot.GetComponentsInChildren<MeshRenderer>()) { 
			mr.receiveShadows = false;
		}
		StaticBatchingUtility.Combine(objRoot);

		// Adjust starting camera per city level
		if((Player.cityLvl - 1) < startCameraPos.Length) {
			// cityLvl is 1-based. The camera is placed only when the level has a table entry;
			// otherwise the scene's own camera placement stays.
			Camera.main.transform.position = startCameraPos[Player.cityLvl-1];
			Camera.main.orthographicSize = startCameraZoom[Player.cityLvl-1];
		}
	}
	
	/// <summary>
	/// Resets every normal lot of the given size to None, then assigns zones from seeded Perlin
	/// noise under equal quotas of count/3. Noise picks Service or Business; Residential is given
	/// only as a fallback once the preferred quota is used up. Fallback order is Service, Business,
	/// Residential, then a random type. Example: 10 lots give quotas of 3 each; the 3 left over by
	/// integer division reach the random branch when all quotas are spent.
	/// </summary>
	private void SetZones(int lSize) {
		Debug.Log("SetZones!, lots: " + lots.Length);

		MeshFilter busLotMesh32 = ((GameObject)Resources.Load("Models/lot-bus-32")).GetComponentInChildren<MeshFilter>();
		MeshFilter busLotMesh64 = ((GameObject)Resources.Load("Models/lot-bus-64")).GetComponentInChildren<MeshFilter>();
		MeshFilter resLotMesh32 = ((GameObject)Resources.Load("Models/lot-res-32")).GetComponentInChildren<MeshFilter>();
		MeshFilter resLotMesh64 = ((GameObject)Resources.Load("Models/lot-res-64")).GetComponentInChildren<MeshFilter>();
		MeshFilter servLotMesh32 = ((GameObject)Resources.Load("Models/lot-serv-32")).GetComponentInChildren<MeshFilter>();
		MeshFilter servLotMesh64 = ((GameObject)Resources.Load("Models/lot-serv-64")).GetComponentInChildren<MeshFilter>();

		// Oh lazy me!
		Vector3 bottomLeft = Vector3.zero;
		// The box starts at the origin, so it always contains the origin. If every lot has
		// positive x, bottomLeft.x stays 0.
		Vector3 topRight = Vector3.zero;

		// Collect the lots
		List<Lot> zoneLots = new List<Lot>(lots.Length);
		for(int l = 0; l < lots.Length; l++) {
			if(!lots[l].IsSpecial() && lots[l].lotSize == lSize) {
				lots[l].type = ZoneType.None;
				zoneLots.Add(lots[l]);

				Vector3 pos = lots[l].transform.position;
				if(pos.x < bottomLeft.x) {
					bottomLeft.x = pos.x;
				}
				if(pos.z < bottomLeft.z) {
					bottomLeft.z = pos.z;
				}
				if(pos.x > topRight.x) {
					topRight.x = pos.x;
				}
				if(pos.z > topRight.z) {
					topRight.z = pos.z;
				}
			}
		}

		Debug.Log("Normal Lots (size" + lSize + "): " + zoneLots.Count);

		// assign zones
		int numZones = 3;

		int groupSize = zoneLots.Count/numZones;

		Debug.Log("Group Size: " + groupSize);

		Dictionary <ZoneType, int> zoneCounts = new Dictionary<ZoneType, int>();
		zoneCounts[ZoneType.Residential] = groupSize;
		zoneCounts[ZoneType.Service] = groupSize;
		zoneCounts[ZoneType.Business] = groupSize;

		// Example: 2 completions in city 3 gives 2*3 + 3 = 9.
		float nseed = (Player.completions * Player.cityLvl) + Player.cityLvl;
		float mapWidth = topRight.x - bottomLeft.x;
		float mapHeight = topRight.z - bottomLeft.z;

		// nseed both seeds RXRandom for this loop and shifts the Perlin sample coordinates, so one
		// city level and completion count always sample the same noise field.
		RXRandom.Seed((int)nseed);

		for(int i = 0; i < zoneLots.Count; i++) {
			Lot l = zoneLots[i];

			// Determine values for surrounding lots, based on both position & this lot position.
			// Perlin results are from 0-1
			float adjx = Player.cityLvl * ((l.transform.position.x - bottomLeft.x) / mapWidth);
			float adjy = Player.cityLvl * ((l.transform.position.z - bottomLeft.z) / mapHeight);
			
			float perlin = Mathf.PerlinNoise(nseed + adjx, nseed + adjy);
			ZoneType preferred = ZoneType.None;

			// Mathf.PerlinNoise returns roughly 0 to 1; the lower half prefers Service and the
			// upper half Business.
			preferred = (perlin < .5f) ? ZoneType.Service : ZoneType.Business;

			Debug.Log("Assigning zone for " + l.name);

			if(zoneCounts[preferred] > 0) {
				l.type = preferred;
				zoneCounts[preferred]--;
				Debug.Log("Setting preferred zone: " + preferred + ", remaining: " + zoneCounts[preferred]);
			} else {
				Debug.Log("Unavailable preferred zone: " + preferred + ", remaining: " + zoneCounts[preferred]);
				if(zoneCounts[ZoneType.Service] > 0) {
					l.type = ZoneType.Service;
					zoneCounts[ZoneType.Service]--;
					Debug.Log("Setting alternate zone: " + ZoneType.Service + ", remaining: " + zoneCounts[ZoneType.Service]);
				} else if(zoneCounts[ZoneType.Business] > 0) {
					l.type = ZoneType.Business;
					zoneCounts[ZoneType.Business]--;
					Debug.Log("Setting alternate zone: " + ZoneType.Business + ", remaining: " + zoneCounts[ZoneType.Business]);
				} else if(zoneCounts[ZoneType.Residential] > 0) {
					l.type = ZoneType.Residential;
					zoneCounts[ZoneType.Residential]--;
					Debug.Log("Setting alternate zone: " + ZoneType.Residential + ", remaining: " + zoneCounts[ZoneType.Residential]);
				} else {
					l.type = Lot.RandomType();
					Debug.Log("Setting random zone: " + l.type + ", BusRemain: " + zoneCounts[ZoneType.Business] + ", SerRemain: " + zoneCounts[ZoneType.Service] + ", ResRemain: " + zoneCounts[ZoneType.Residential]);
				}
			}

			// Size 32 gets the small mesh and any other size the large one. Types other than these
			// three keep their current mesh.
			if(l.type == ZoneType.Residential) {
				if(l.lotSize == 32) { 
					l.GetComponentInChildren<MeshFilter>().mesh = resLotMesh32.sharedMesh;
				} else {
					l.GetComponentInChildren<MeshFilter>().mesh = resLotMesh64.sharedMesh;
				}
			} else if(l.type == ZoneType.Service) {
				if(l.lotSize == 32) { 
					l.GetComponentInChildren<MeshFilter>().mesh = servLotMesh32.sharedMesh;
				} else {
					l.GetComponentInChildren<MeshFilter>().mesh = servLotMesh64.sharedMesh;
				}
			} else if(l.type == ZoneType.Business) {
				if(l.lotSize == 32) { 
					l.GetComponentInChildren<MeshFilter>().mesh = busLotMesh32.sharedMesh;
				} else {
					l.GetComponentInChildren<MeshFilter>().mesh = busLotMesh64.sharedMesh;
				}
			}
		}

		RXRandom.RandomizeSeed();
	}

	public static void HandleUrl(string url) {
		string[] split = url.Split(new string[]{"://"}, StringSplitOptions.RemoveEmptyEntries);
		if(split.Length == 2) {
			string[] pieces = split[1].Split(new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < pieces.Length; i++) {
				if(pieces[i].ToLower().Equals("register") && (i+1) < pieces.Length) {
					string code = pieces[i+1];
					if(code.Length > 0) {
						NBSync.registerCode(code, CloudMenu.StaticHandleCodeResponse);
					}
				}
			}
		}
	}

	public bool IsBokeh() {
		return bokeh;
	}

	/// <summary>
	/// Photo mode tilts the camera to 15 degrees instead of 30 (yaw stays 45), hides the HUD and,
	/// on narrow screens, enables TiltShift. The ground point being viewed is captured before the
	/// rotation changes, and the camera is re-centred on it afterwards; without that, changing the
	/// pitch would shift the view.
	/// </summary>
	public void ToggleBokeh() {
		bokeh = !bokeh;

		Vector3 lookingAt = TouchCamera.LookingAtXZ();

		Quaternion rotation = new Quaternion();
		if(bokeh) {
			rotation.eulerAngles = new Vector3(15, 45, 0);
			MonoBehaviour[] comps = Camera.main.gameObject.GetComponentInChildren<VignetteAndChromaticAberration>().gameObject.GetComponents<MonoBehaviour>();
			if(comps != null) {
				foreach(MonoBehaviour mb in comps) {
					Debug.Log(mb.GetType());
						// The TiltShift component is matched by its type name. It is switched only
						// on screens narrower than 1500 px, so on wider screens it keeps whatever
						// state it had.
						if(Screen.width < 1500) {
							if(mb.GetType().ToString() == "UnityStandardAssets.ImageEffects.TiltShift") {
								mb.enabled = true;
							}
						}
				}
			}
			Hud.instance.gameObject.SetActive(false);
		} else {
			rotation.eulerAngles = new Vector3(30, 45, 0);
			MonoBehaviour[] comps = Camera.main.gameObject.GetComponentInChildren<VignetteAndChromaticAberration>().gameObject.GetComponents<MonoBehaviour>();
			if(comps != null) {
				foreach(MonoBehaviour mb in comps) {
					Debug.Log(mb.GetType());
					if(Screen.width < 1500) {
						if(mb.GetType().ToString() == "UnityStandardAssets.ImageEffects.TiltShift") {
							mb.enabled = false;
						}
					}
				}
			}
			Hud.instance.gameObject.SetActive(true);

			// Leaving bokeh, fill gui and proper HUD setting
			Hud.instance.HideButtons(false);
		}

		BokehCanvas.ShowBokeh(bokeh);
		Camera.main.transform.rotation = rotation;

		TouchCamera.CenterOn(lookingAt);
	}
	void Start () {

		// Stupid mono survived!  Whatever, set it again anyway
		instance = this;

		// In 5.6 drag/clicks became more sensitive.  Raising this value closes the gap between Editor and Play mode.
		EventSystem.current.pixelDragThreshold = 10;

		// Created here rather than in the field declaration, so Update must not run before Start.
		touchStart = new Dictionary<int, Vector3>();


		Debug.Log("minDrag: " + minDrag);


		carSpawns = GameObject.FindGameObjectsWithTag("carspawn");
		carContainer = GameObject.Find ("cars");

		// Cleared so that no cached turn points from a previous city's scene remain.
		Car.turnPoints = null;
		Car.nextPointCache = null;

		roadCars = new List<GameObject> ();
		airPlanes = new List<GameObject>();
		boats = new List<GameObject>();

		// Lots are found by tag. The special ones (power, bank, airport, port) are picked out by
		// their zone type.
		GameObject[] lotObjs = GameObject.FindGameObjectsWithTag ("lot");

		lots = new Lot[lotObjs.Length];
		int numSmall = 0;
		int numLarge = 0;
		for (int i = 0; i < lotObjs.Length; i++) {
			lots [i] = lotObjs [i].GetComponent<Lot> ();
			if (lots [i].type == ZoneType.Power) {
				powerLot = lots [i];
			} else if (lots [i].type == ZoneType.Bank) {
				bankLot = lots [i];
			} else if (lots [i].type == ZoneType.Airport) {
				airLot = lots [i];
			} else if (lots [i].type == ZoneType.Port) {
				boatLot = lots [i];
			}
			if (!lots [i].IsSpecial ()) {
				if (lots [i].lotSize > 32) {
					numLarge++;
				} else {
					numSmall++;
				}
			}
		}

		// Replaces the table value with this scene's real capacity, so the mission and end-of-city
		// checks match the lots that exist.
		popLimits [Player.cityLvl - 1] = ((numLarge * popPerLargeLot) + (numSmall * popPerSmallLot));

		// LoadLots runs before HandleAbsence, so the offline payout uses the restored levels and
		// owned-lot counts.
		MissionDefs.FindCurMission (null);
		if (loadLots != null) {
			LoadLots (loadLots);
			loadLots = null;
			Hud.instance.UpdatePop ();
		}

		if (loadAbsenceFromTicks != 0) {
			HandleAbsence(loadAbsenceFromTicks);
			loadAbsenceFromTicks = 0;
		}

		// Demand and build cost are computed only after the saved lots are applied.
		CalculateZoneDemands ();

		RefreshBuildCost ();

		NBSoundManager.Init ();

		// GAME controller has no scene references, and is therefore Start()ed and Awake()ed first.  Set up anything depending on player data in there.
		// Only mess with unity-obj-state here in City:Start()
		if (!NBSoundManager.isMusicMuted) {
			// Picks a random track in the available range.
			NBSoundManager.PlayMusicTrack(RXRandom.Range(0, NBSoundManager._numTracks));
		}

		// Assigned here for the per-frame shadow check in Update.
		dirLight = GameObject.Find ("Sun").GetComponent<Light> ();

		NBNotificationManager.Init ();
		NBAdManager.Init ();
		URLScheme.SetCallback (HandleUrl);
		NBSocial.Init (HandleSocialAuth);

		// Start is the reference point for AwakeTickTime until the next resume resets it.
		_awakeTime = System.DateTime.Now.Ticks;
	}

	public void HandleSocialAuth(bool success) {
		
	}

	public void ApplyFastForward (float mins) {
		DoEarnings (mins * 60f);
	}

	/// <summary>
	/// Keys for past cities add 1 plus 2^i for each i from 2 to cityLvl-1; the current city adds
	/// 2^cityLvl scaled by its population share, capped at 1. Example: city 3 at half its limit
	/// gives 1 + 4 = 5, plus round(8 * .5) = 4, for 9, then times (1 + EpicKeyBonus).
	/// </summary>
	public int KeysEarned () {
		// if Player.cityLvl == 1, then you haven't earned keys so just return 0
		if(Player.cityLvl == 1)
			return 0;

		int keys = 1;
		for (int i = 2; i < Player.cityLvl; i++) {
			keys += Mathf.RoundToInt (Mathf.Pow (2, i) * 1);
		}
		// All of the above are keys earned from cities in the past.
		float percent = Mathf.Min (1, (float)(GetPopulation () / popLimits[Player.cityLvl-1]));
		keys += Mathf.RoundToInt (Mathf.Pow (2, Player.cityLvl) * percent * 1);
		
		return (int)(keys * (1 + UpgradeDefs.GetVar (UpgradeVar.EpicKeyBonus)));
	}

	public void Advance ()
	{
		Car.turnPoints = null;
		Car.nextPointCache = null;

		Boat.turnPoints = null;

		// Kill off extra unlocked
		carsUnlocked = 0;
		planesUnlocked = 0;
		boatsUnlocked = 0;

		bankEarn = double.MinValue;

		// This destroys the GameObject this component is on; the rest of the method still runs.
		// The new prefab's City.Awake sets instance again.
		DestroyImmediate (instance.gameObject);
		Debug.Log ("instantiate city: Prefabs/city" + Player.cityLvl);
		// Loads the prefab named after the current Player.cityLvl.
		GameObject newCity = (GameObject)Instantiate (Resources.Load ("Prefabs/city" + Player.cityLvl));

		// Every child of the new city, inactive ones included, is moved to the MoneyShot layer;
		// the spawned vehicles get the same treatment.
		Transform[] children = newCity.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in children) {
			child.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
		}

		Hud.instance.ClearMenuCache ();

		Hud.instance.UpdatePop ();
		Player.Save ();

		switch (Player.cityLvl) {
		case 3: 
			NBSocial.SubmitAchievement (NBSocial.Ach_City3, 100);
			break;
		case 4: 
			NBSocial.SubmitAchievement (NBSocial.Ach_City4, 100);
			break;
		case 5: 
			NBSocial.SubmitAchievement (NBSocial.Ach_City5, 100);
			break;
		case 6: 
			NBSocial.SubmitAchievement (NBSocial.Ach_City6, 100);
			break;
		case 7: 
			NBSocial.SubmitAchievement (NBSocial.Ach_City7, 100);
			break;
		case 8: 
			NBSocial.SubmitAchievement (NBSocial.Ach_City8, 100);
			break;
		}

		// Post AB12 notifications each time we advance
		NBNotificationManager.Register ();

		// Points the tutorial at the step reserved for this city.
		Player.tutStep = TutorialFocus.LastTutStep + Player.cityLvl;
		Hud.ShowCurrentTutStep ();
	}

	/// <summary>
	/// Keys per saved lot: "l" level (long), "r" rotation (double), "z" zone (long), "f" building
	/// fab (string), "b" construction ticks relative to GameState.RefDateTicks (long), "h"
	/// historical (bool). Entries with the wrong boxed type are skipped, and lots with no entry
	/// keep their scene defaults.
	/// </summary>
	public void LoadLots(Dictionary <string, DSO> lotDatas) {
		smallLotsOwned = largeLotsOwned = 0;
		for (int i = 0; i < lots.Length; i++) {
			Lot lot = lots [i];
			if (lotDatas.ContainsKey (lot.name)) {
				DSO lotData = lotDatas [lot.name];
				if (lotData != null) {
					if(lotData.ContainsKey("l")) {
						if(lotData["l"].GetType() == (10L).GetType()) {
							lot.lotLvl = (int)((long)lotData["l"]);
						}
						if(!lot.IsSpecial()) {
							// A lot restored at level 5 adds 4. Only lots above level 1 count as
							// owned.
							totalLotLvls += (lot.rawLotLvl - 1);
							if(lot.rawLotLvl > 1) {
								if(lot.lotSize > 32) {
									largeLotsOwned++;
								} else {
									smallLotsOwned++;
								}
							}
						}
					}
					if(lotData.ContainsKey("r")) {
						if(lotData["r"].GetType() == (1.0).GetType()) {
							lot.bRot = (float)((double)lotData["r"]);
						}
					}
					// As far as I know, it's still not settable in the UI, but now it can be set through the save state, eh
					if(lotData.ContainsKey("z")) {
						if(lotData["z"].GetType() == (1L).GetType()) {
							lot.type = (ZoneType)(int)((long)lotData["z"]);
						}
					}
					if(lotData.ContainsKey("f")) {
						// load the fabry
						if(lot.type == ZoneType.Power) {
							lot.MakeEmpty();
						}
						lot.SetBuilding(BuildingDefs.infoWithFab ((string)lotData["f"]));
					}
					// If the building wasn't finished, start it up again
					if(lotData.ContainsKey ("b")) {
						if(lotData["b"].GetType() == (1L).GetType()) {
							lot.constructTime = new System.DateTime(((long)lotData["b"]) + GameState.RefDateTicks);
						}
						// Handle cases where constructTime is greater than now but doesn't have any building data, and vice-versa
						if((lot.constructTime > DateTime.Now) && (lot.buildingInfo != null)) {
							lot.constructTime = DateTime.Now;
						}
					}
					if(lotData.ContainsKey("h")) {
						lot.historical = (bool)lotData["h"];
					}
				}
			}
		}

	}

	/// <summary>
	/// Finds the lot with the lowest CostToBuild and records its next level. The final assignment
	/// leaves nextUpgradeCost at 0 whatever minCost was, so only nextLotUpgradeLvl keeps a result
	/// of the scan.
	/// </summary>
	void RefreshBuildCost() {

		double minCost = double.MaxValue;
		for (int i = 0; i < lots.Length; i++) {
			if (lots [i].CostToBuild () < minCost) {
				minCost = lots [i].CostToBuild ();
				nextLotUpgradeLvl = lots [i].lotLvl + 1;
			}
		}

		nextUpgradeCost = minCost;
		nextUpgradeCost = 0;

	}

	void Update () {

		// Input!
		// For editor we want to track mouse for drag
		if(Application.isEditor) {
			if(Input.GetMouseButtonDown(0)) {
				touchStart[0] = Input.mousePosition;
				touchStartTime = DateTime.Now;
			} else if(Input.GetMouseButtonUp(0)) {
				touchEnd = Input.mousePosition;
				float dist = (touchEnd - touchStart[0]).magnitude;
				if (dist < minDrag) {
					// only allow lot taps above hud
					if (Input.mousePosition.y > Hud.BotHudHeight) {
						// Now handle a touch.  This kind of finality won't fly with multi-touch
						ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						HandleRayHits(Physics.RaycastAll(ray));
					}
				}
			}
		} else {

			// Drops stale starts once all fingers are up.
			if(Input.touchCount == 0 && touchStart.Count > 0) {
				touchStart.Clear();
			}
			
			foreach (Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Began) {
					touchStart[touch.fingerId] = touch.position;
					touchStartTime = DateTime.Now;
				} else if(touch.phase == TouchPhase.Ended) {
					touchEnd = touch.position;
					float dist = (touchEnd - touchStart[touch.fingerId]).magnitude;
					if (dist < minDrag) {
						// only allow lot taps above hud
						if (touch.position.y > Hud.BotHudHeight) {
							// Now handle a touch.  This kind of finality won't fly with multi-touch
							ray = Camera.main.ScreenPointToRay(touch.position);
							HandleRayHits(Physics.RaycastAll(ray));
						}
					}
				}
			}
		}

		// deltaTime is already scaled, so dividing by the scale subtracts real seconds. At 2x, a 1
		// s real frame has deltaTime 2 and takes 1 from boostLeft.
		if (Player.boostLeft > 0) {
			Time.timeScale = AUTOMATE ? 100f : 2f;
			Player.boostLeft -= Time.deltaTime / (AUTOMATE ? 100f : 2f);
		} else {
			// A timeScale above 1 with no boost left means the boost ran out since the last frame.
			if (Time.timeScale > 1) { // Just turned off!
				DoubleTimeExpired();
			}
			Time.timeScale = 1f;
		}

		// Uses the scaled deltaTime, so a boost multiplies earnings along with everything else.
		DoEarnings (Time.deltaTime);
		CheckCarSpawn ();
		CheckPlaneSpawn ();
		CheckBoatSpawn ();

		if (UpgradeDefs.GetVar (UpgradeVar.ABuild11S) != 0) {
			// Real ticks elapsed, scaled by timeScale. Example: ABuild11S 1 and BotSpeedMult .5
			// need (11 + 1)/1.5 = 8 s, or 4 real seconds under double time. The timer restarts
			// even when building is disabled and no upgrade happens.
			double diff = ((System.DateTime.Now.Ticks - lastABTime) * Time.timeScale);
			double req = ((long)(11 + UpgradeDefs.GetVar(UpgradeVar.ABuild11S)) * TimeSpan.TicksPerSecond);
			req /= (1.0 + UpgradeDefs.GetVar(UpgradeVar.BotSpeedMult));
			Hud.instance.UpdateAutoBar ((float)(diff / req));
			if (diff > req) {
				lastABTime = System.DateTime.Now.Ticks;
				if (Hud.IsBuildEnabled ()) {
					DoBuildingUpgrade(false);
				}
			}
		} else {
			Hud.instance.UpdateAutoBar (0);
		}

		// Update the music state every 1s
		if (System.DateTime.Now.Ticks - _lastMusicCheckTime >= 1 * TimeSpan.TicksPerSecond) {
			_lastMusicCheckTime = System.DateTime.Now.Ticks;
			NBSoundManager.CheckTrackComplete ();
			NBAdManager.TryCache ();
		}



		// check mission progress if there is an active mission
		// this has the chance to be hugely inefficient
		if (MissionDefs.CurMissionType () == MissionType.PopulationReached) {
			MissionDefs.SetProgress (GetPopulation ());
		} else if (MissionDefs.CurMissionType () == MissionType.HaveNumCars) {
			MissionDefs.SetProgress (carsUnlocked);
		} else if (MissionDefs.CurMissionType () == MissionType.HaveNumPlanes) {
			MissionDefs.SetProgress (planesUnlocked);
		} else if (MissionDefs.CurMissionType () == MissionType.HaveNumBoats) {
			MissionDefs.SetProgress (boatsUnlocked);
		}
		else if (MissionDefs.CurMissionType() == MissionType.BuildLvlPower)
		{
			MissionDefs.SetProgress(powerLot.lotLvl);
		}

		// OPTIMIZE still not sure about the world scale, but set the shadow every frame... it's just good isn't it?
        if (dirLight != null && !_shadowsDisabled) { 
			// Shadows are dropped when zoomed out past 500, unless the player has turned them off
			// entirely.
			dirLight.shadows = Camera.main.orthographicSize > 500 ? LightShadows.None : LightShadows.Hard;
		}

		// CHEATO
		if (Application.isEditor && AUTOMATE) {
			AUTOTryBuyUpgrade ();
			AUTOTryBuyLot ();
			AUTOTryBuildLot ();
			AUTOTryBuyCar ();
			AUTOTryBuyPlane ();
			AUTOTryBuyBoat ();

			if(Player.boostLeft <= 0) {
				Player.boostLeft = 300;
			}

			for (int i = 0; i < instance.roadCars.Count; i++) {
				if (instance.roadCars [i].GetComponent<Car> ().HasCoin ()) {
					instance.roadCars [i].GetComponent<Car> ().HandleTouch ();
				}
			}
			for (int i = 0; i < instance.airPlanes.Count; i++) {
				if (instance.airPlanes [i].GetComponent<Airplane> ().HasCoin ()) {
					instance.airPlanes [i].GetComponent<Airplane> ().HandleTouch ();
				}
			}
			for (int i = 0; i < instance.boats.Count; i++) {
				if (instance.boats [i].GetComponent<Boat> ().HasCoin ()) {
					instance.boats [i].GetComponent<Boat> ().HandleTouch ();
				}
			}

			// Check for end of city
			if (GetPopulation () == popLimits[Player.cityLvl-1]) {
				AUTOMATE = false;
				int maxLotLvl = 0;
				for (int i = 0; i < instance.lots.Length; i++) {
					if (instance.lots [i].lotLvl > maxLotLvl) {
						maxLotLvl = instance.lots [i].lotLvl;
					}
				}
				// Integer tick division gives whole seconds since AUTOSTARTTIME.
				double time = (System.DateTime.Now.Ticks - AUTOSTARTTIME.Ticks) / TimeSpan.TicksPerSecond;
				string msg = "Sim Time: " + time.ToString ("n0") + " (" + NBUtils.secondsToString((int)time) + ")";
				msg += "\nTester Time: " + (time * 10).ToString ("n0") + " (" + NBUtils.secondsToString((int)time*10) + ")";
				msg += "\nLot Costs: " + Hud.PreSufStr (AUTOLotCosts) + Hud.NumSuffix (AUTOLotCosts);
				msg += "\nMax Lot Lvl: " + maxLotLvl;
				NBSoundManager.PlaySound ("cheer");
				NavController.ShowDialog ("City " + Player.cityLvl + " Completed", msg, string.Empty, "Continue");
			}
		}

		// The camera is moved only when the viewed ground point lies outside the scroll bounds,
		// and then only onto the clamped point.
		Vector3 lookingAt = TouchCamera.LookingAtXZ();
		Vector3 resolvedOfs = new Vector3(lookingAt.x, lookingAt.y, lookingAt.z);

		// Decide if we need to break the bounds check:
		resolvedOfs.x = Mathf.Clamp(resolvedOfs.x, minScroll.x, maxScroll.x);
		resolvedOfs.z = Mathf.Clamp(resolvedOfs.z, minScroll.z, maxScroll.z);

		// compare that with look at if so ->
		if(resolvedOfs != lookingAt) {
			TouchCamera.CenterOn(resolvedOfs);
		}
	}

	void DoubleTimeExpired() {
		// Restart is given a label only when no menu is open; button 0 then goes to
		// HandleDoubleTimeExpiredDialog.
		NavController.ShowDialog(
			"Double Time Expired!",
			"Visit the Boost Menu at any time to start again!",
			Hud.instance.showingMenu == null ? "Restart" : string.Empty,
			"Continue",
			HandleDoubleTimeExpiredDialog
		);
	}

	/// <summary>
	/// Button 0 opens the boost menu and, if it opened, starts double time straight away.
	/// </summary>
	void HandleDoubleTimeExpiredDialog(int buttonIndex, DlgStub dlg) {
		if (buttonIndex == 0) {
			Hud.ShowBoostMenu();
			if (Hud.instance.showingMenu != null) {
				BoostMenu menu = Hud.instance.showingMenu.GetComponent<BoostMenu>();
				if (menu != null) {
					menu.DoubleTimeTapped();
				}
			}
		}
	}

	/// <summary>
	/// Counts every lot, special ones included, whose construction finishes in the future.
	/// </summary>
	public int constructionCount () {
		int cnt = 0;
		System.DateTime now = System.DateTime.Now;
		for (int i = 0; i < lots.Length; i++) {
			if (lots[i].constructTime > now) {
				cnt++;
			}
		}
		return cnt;
	}
	
	/// <summary>
	/// Population allowed by the power lot: (5 * L^2 + 5) * 1000. Level 1 gives 10000, 2 gives
	/// 25000, 3 gives 50000. From level 16 it returns population + 1, so it never blocks. With no
	/// instance or power lot it returns 0.
	/// </summary>
	static double RawPowerPopLimit() {
		if (instance == null || instance.powerLot == null) {
			return 0;
		}

		if (instance.powerLot.lotLvl >= 16) {
			return instance.GetPopulation() + 1;	// We don't just want them to peg out power lot level, so set artificial cap.
		} else {
			// There is a discontinuity in this at level 1.  I kept the old value to not upset existing mechanics.  In the current game
			// level 1-2-3 give no population actual growth.
			// It doesn't matter for a brand new player, but will be noticable for a dude trying to start a game the first time if they don't
			// alert to population being blocked.  There is some UI for that now, but it plays on all cities, so it might be annoying.
			// But we could also consider tweaking the 25 & 5, which drive the whole thing already obv.
			return (5 * instance.powerLot.lotLvl * instance.powerLot.lotLvl + 5) * popPerSmallLot;
		}
	}
	public static double PowerPopLimit() {
		return RawPowerPopLimit();
	}

	/// <summary>
	/// Level^1.5 * 200, e.g. level 4 gives 8 * 200 = 1600. From level 16 it is totalLotLvls + 1.
	/// Unlike RawPowerPopLimit it does not check instance for null.
	/// </summary>
	public static double PowerLotLimit() {
		if (instance.powerLot == null) {
			return 0;
		}

		if (instance.powerLot.lotLvl >= 16) {
			return instance.totalLotLvls + 1;
		} else {
			return Mathf.Pow(instance.powerLot.lotLvl, 1.5f) * 200;
		}
	}

	/// <summary>
	/// Positive infinity, so a check like coins &gt; price is always false.
	/// </summary>
	public static double PowerUpgradePrice(int lvlAdj = 0) {
		return double.PositiveInfinity;
	}

	public static double PowerEarningPerLot(int lvlAdjust = 0) {
		if (instance.powerLot == null) {
			return 0;
		}

		// Example: level 2 gives (10 + 2^1.85 ≈ 3.6) * 100 ≈ 1360 per owned lot per second, before
		// both power multipliers. Level 1 is fixed at 10.
		int lvl = instance.powerLot.lotLvl + lvlAdjust; double earnPerLot = (5 * lvl + Mathf.Pow (lvl, 1.85f)) * 100;	// Tweaked for longevity
		if(lvl == 1) {
			earnPerLot = 10.0;
		}

		return earnPerLot * (1 + UpgradeDefs.GetVar (UpgradeVar.PowerLotMult)) * (1 + UpgradeDefs.GetVar (UpgradeVar.EpicPowerLotMult)); 
	}

	public static double PowerEarningForTime(double seconds) {
		// Power income grows with the number of owned normal lots, whatever their size.
		return seconds * PowerEarningPerLot(0) * (instance.smallLotsOwned + instance.largeLotsOwned);
	}
	
	/// <summary>
	/// lotsPlaced weighs every built or building normal lot, 4 for large and 1 for small. Price =
	/// size weight * (lotsPlaced + 1)^3.4 * 2000, less 15000 when above 15000. Example: an empty
	/// city prices a small lot at 2000; with one small lot placed, 2^3.4 * 2000 ≈ 21112 becomes
	/// 6112.
	/// </summary>
	public static double LotPurchasePrice(Lot l) {
		int lotsPlaced = 0;
		
		for (int i = 0; i < instance.lots.Length; i++) {
			if (!instance.lots [i].IsSpecial ()) {
				if (instance.lots [i].isBuilding () || !instance.lots [i].IsEmpty ()) {
					lotsPlaced += instance.lots [i].lotSize > 32 ? 4 : 1;
				}
			}
		}
		double lotcost = (l.lotSize > 32 ? 4 : 1) * Mathf.Pow (lotsPlaced + 1, 3.4f) * 2000;

		// Flatten the cost a bit.
		if(lotcost > 15000) {
			lotcost -= 15000;
		}

		return lotcost * (1 + UpgradeDefs.GetVar (UpgradeVar.EpicLotCostMult));
	}


	// This is mostly for very short sessions in my opinion, so not important.
	private static double RawBankPercentage() { 
		return 10;
	}

	public static double BankPercentage() { 
		// EpicIEMult is added as percentage points here, e.g. .5 gives 10.5%, while InvestRate
		// uses it as a multiplier.
		return RawBankPercentage() + UpgradeDefs.GetVar (UpgradeVar.EpicIEMult);
	}
	
	private static int RawBankMinCap() {
		if (instance == null || instance.bankLot == null) {
			return 0;
		}

		// Minutes of absence that the bank pays for (callers multiply by 60): level 4 gives 60
		// minutes.
		return (15 * instance.bankLot.lotLvl);
	}

	public static int BankMinCap() {
		return (int)(RawBankMinCap () * (1 + UpgradeDefs.GetVar (UpgradeVar.EpicBankCapMult)));
	}
	
	private static double RawBankCapacity(int lvlAdj = 0) {
		if (instance == null || instance.bankLot == null) {
			return 0;
		}

		// Example: level 2 with no adjustment gives 20^4.5 ≈ 715,000.
		return Mathf.Pow(10 * (instance.bankLot.lotLvl + lvlAdj), 4.5f);
	}

	public static double BankCapacity(int lvlAdj = 0) {
		return RawBankCapacity(lvlAdj) * (1 + UpgradeDefs.GetVar(UpgradeVar.EpicBankCapMult));
	}
	
	public static double BankUpgradePrice(int lvlAdj = 0) {
		// Example: bank level 2 gives 10^5.
		return Mathf.Pow(10, 4 + (instance.bankLot.lotLvl/2f));
	}

	/// <summary>
	/// Weighs owned normal lots as in LotPurchasePrice, then turns each zone's share into a demand
	/// category. With no owned lots every share stays 0 and no division happens.
	/// </summary>
	public static void CalculateZoneDemands() {
		if (instance == null || instance.lots == null) {
			return;
		}

		instance.demandBus = instance.demandRes = instance.demandServ = 0;

		float ownedLots = 0;
		float ownedResLots = 0;
		float ownedBusLots = 0;
		float ownedServLots = 0;
		float lotWeight = 0;
		
		for (int i = 0; i < instance.lots.Length; i++) {
			Lot l = instance.lots[i];
			if (!l.IsSpecial() && l.rawLotLvl > 1) {
				lotWeight = 1f;
				if(l.lotSize > 32) {
					lotWeight = 4f;
				}
				
				ownedLots += lotWeight;
				if (l.type == ZoneType.Residential) {
					ownedResLots += lotWeight;
				} else if (l.type == ZoneType.Business) {
					ownedBusLots += lotWeight;
				} else if (l.type == ZoneType.Service) {
					ownedServLots += lotWeight;
				}
			}
		}

		if(ownedBusLots == 0) {
			instance.percentBus = 0;
		} else {
			instance.percentBus = ownedBusLots / ownedLots;
		}
		if(ownedResLots == 0) {
			instance.percentRes = 0;
		} else {
			instance.percentRes = ownedResLots / ownedLots;
		}
		if(ownedServLots == 0) {
			instance.percentServ = 0;
		} else {
			instance.percentServ = ownedServLots / ownedLots;
		}

		instance.demandRes = demandCatForPercentage (instance.percentRes, ownedLots);
		instance.demandBus = demandCatForPercentage (instance.percentBus, ownedLots);
		instance.demandServ = demandCatForPercentage (instance.percentServ, ownedLots);
	}

	/// <summary>
	/// A lower share means higher demand: -2 is "Very High" and 2 is "Very Low". Under 6 weighted
	/// lots everything reads normal. Example: 2 large + 2 small owned (weight 10) with 4
	/// residential gives .4, which is category 1, "Low".
	/// </summary>
	static int demandCatForPercentage (float p, float totalOwned) {
		int offsetAmount = 0;		 // 0 instead of -1, so demand doesn't hit value extreme as quickly at the end

		if (totalOwned < 6) {
			return 0;
		}

		if (p <= .14f) {
			return -2 + offsetAmount;
		}
		if (p <= .28f) {
			return -1 + offsetAmount;
		}
		if (p <= .38f) {
			return 0 + offsetAmount;
		}
		if (p <= .62f) {
			return 1 + offsetAmount;
		}
		if (p > .62f) {
			return 2 + offsetAmount;
		}
		return 0; // shouldn't get here
	}

	/// <summary>
	/// Category to label. Anything outside -2..2 shows "UNAVAIL".
	/// </summary>
	public static string DemandStringForZone (ZoneType z) {
		switch (DemandCatForZone(z)) {
		case -2: 
			return "Very High";
		case -1: 
			return "High";
		case 0: 
			return "Normal";
		case 1: 
			return "Low";
		case 2: 
			return "Very Low";
		}
		return "UNAVAIL";
	}

	public static string DemandColorForZone (ZoneType z) {
		switch (DemandCatForZone (z)) {
		case -2: 
			return "#32d400";
		case -1: 
			return "#81af14";
		case 1: 
			return "#c67516";
		case 2: 
			return "#bf3915";
		}
		return "#666666";
	}

	/// <summary>
	/// Zones without a demand value, such as the special ones, report 0.
	/// </summary>
	public static int DemandCatForZone (ZoneType z) {
		switch (z) {
		case ZoneType.Business:
			return instance.demandBus;
		case ZoneType.Residential:
			return instance.demandRes;
		case ZoneType.Service:
			return instance.demandServ;
		}
		return 0;
	}

	public static double CarCost(int carIndex) {
		// Example: car 0 costs (20000 + 1500) * .62 = 13330 before the epic multiplier.
		double carCost = 20000f + Mathf.Pow (1500f, 1f + 0.17f * carIndex);	// polyFast

		carCost *= 0.62;

		carCost *= (1 + UpgradeDefs.GetVar (UpgradeVar.EpicCarCostMult));

		return carCost;
	}

	public static double BoatCost(int boatIndex) {
		// The exponent is 3 + .5 * index, so boat 0 costs 740^3 = 405,224,000 before the
		// multiplier.
		double boatCost = Mathf.Pow (740f, 1f + 0.5f * boatIndex + 2f);

		boatCost *= (1 + UpgradeDefs.GetVar (UpgradeVar.EpicBoatCostMult));

		return boatCost;
	}

	void CheckCarSpawn() {
		// attempt to spawn a vehicle if we can afford more cars and it's the right frame
		if (roadCars.Count < (carsUnlocked * Player.cityLvl) && (RXRandom.Int() % 10) == 0) {
			TrySpawnCar ();
		}
	}

	void CheckPlaneSpawn() {
		// attempt to spawn a vehicle if we can afford more cars and it's the right frame
		if (airPlanes.Count < planesUnlocked && (RXRandom.Int() % 10) == 0) {
			TrySpawnPlane ();
		}
	}

	void CheckBoatSpawn() {
		// attempt to spawn a boat if we can afford more cars and it's the right frame
		if (boats.Count < boatsUnlocked && (RXRandom.Int() % 10) == 0) {
			TrySpawnBoat ();
		}
	}

	public static double PlaneCost(int planeIndex) {
		// The exponent is 1 + .5 * (index + 2), so plane 0 costs 755^2 = 570025 before the
		// multiplier.
		double planeCost = Mathf.Pow (755f, 1f + 0.5f * (planeIndex + 2));

		planeCost *= (1 + UpgradeDefs.GetVar (UpgradeVar.EpicPlaneCostMult));

		return planeCost;
	}

	/// <summary>
	/// Upgrades the owned normal lot that has waited longest since construction, or forceLot, by
	/// one level and rebuilds it. It then charges nextUpgradeCost, advances missions, saves at most
	/// every 10 s and may offer the tutorial demo. The power lot check at the end runs whatever the
	/// coin check decided, but the early return for no owned lots skips it.
	/// </summary>
	public void DoBuildingUpgrade(bool playSound = true, Lot forceLot = null, bool instant = false) {
		Debug.Log ("DoBuildingUpgrade()");
		if (Player.coins >= nextUpgradeCost) {
			
			long oldestBuiltTicks = long.MaxValue;
			Lot oldestBuiltLot = null;
			// Owned counts are rebuilt on every call, so GetPopulation reflects lots bought since
			// the last upgrade.
			smallLotsOwned = largeLotsOwned = 0;
			for (int i = 0; i < lots.Length; i++) {
				if (!lots[i].IsSpecial () && lots[i].rawLotLvl > 1) {
					if (lots [i].lotSize > 32) {
						largeLotsOwned++;
					} else {
						smallLotsOwned++;
					}
				}
				// Lots still under construction are skipped; the smallest constructTime marks the
				// oldest finished building.
				if (!lots [i].IsSpecial () && lots [i].rawLotLvl > 1 && !lots [i].isBuilding () && lots [i].constructTime.Ticks < oldestBuiltTicks) {
					oldestBuiltTicks = lots [i].constructTime.Ticks;
					oldestBuiltLot = lots [i];
				}
			}
			if (oldestBuiltLot == null) {

				if (Player.cityLvl == 1) {
					Debug.Log ("TotalLotLvls: " + totalLotLvls);
					NavController.ShowDialog ("Buy Land", "You must purchase an empty lot by tapping on it to enable construction.", string.Empty, "Continue");
				}
				return;

			}

			Lot theLot = oldestBuiltLot;
			if (forceLot != null) {
				theLot = forceLot;
			}
			DSO fabInfo = theLot.buildingInfo;
			// Historical lots keep their current building; other lots draw a random building for
			// their size, zone and level.
			if (!theLot.historical) {
				fabInfo = BuildingDefs.randInfo (theLot.lotSize, theLot.type, theLot.lotLvl);

				// hacky anti-duplicator thing
				// note that we could potentially loop a lot here, but generally we won't
				// since there are a lot of fab options a lot of the time
				int reroller = 10;
				if (!theLot.IsEmpty()) {
					// Up to 10 rerolls avoid rebuilding the same fab; after that a duplicate is
					// accepted.
					while (reroller > 0 && fabInfo["fab"].ToString() == theLot.building.name) {
						reroller--;
						fabInfo = BuildingDefs.randInfo(theLot.lotSize, theLot.type, theLot.lotLvl);
					}
				}
			}

			// Every click now changes the lot level by 1, whether it is built or empty.

			theLot.lotLvl = theLot.rawLotLvl + 1;

			// The level is raised before emptying, so the new building and construction start at
			// the new level.
			theLot.MakeEmpty ();
			if (instant) {
				theLot.SetBuilding (fabInfo);
				theLot.constructTime = System.DateTime.Now;

				if (MissionDefs.CurMissionType() == MissionType.HaveNumFabs) {	// NOTE we should just compute this every frame till we hit goal tbh
					string targetFab = (string)MissionDefs.CurrentMission()["fab"];
					if (targetFab == (string)fabInfo["fab"]) {
						int cnt = 0;
						for (int i = 0; i < instance.lots.Length; i++) {
							if (instance.lots[i].buildingInfo != null && (string)instance.lots[i].buildingInfo["fab"] == targetFab) {
								cnt++;
							}
						}
						MissionDefs.SetProgress(cnt);
					}
				}
			} else {
				theLot.StartConstruction (fabInfo);
			}
			
			totalLotLvls++;

			if(UpgradeDefs.GetVar(UpgradeVar.BuildUpgradeMult) > 0) {
				// This busts level checks but that's actually desirable for stars I think
				int add = (int)UpgradeDefs.GetVar(UpgradeVar.BuildUpgradeMult);
				// totalLotLvls gains add on top of the 1 counted above.
				theLot.lotLvl = theLot.rawLotLvl + add;

				totalLotLvls += add;
			}

			Player.coins -= nextUpgradeCost;
			nextUpgradeCost = 0;
			if (playSound) {
				NBSoundManager.PlaySound ("Construction");
			}

			// Check for mission angles
			if (MissionDefs.CurMissionType () == MissionType.BuildingsConstructed) {
				MissionDefs.AddProgress (1);
			} else if (MissionDefs.CurMissionType () == MissionType.BuildLvlLot) {
				if(MissionDefs.curMissionProg < theLot.lotLvl) {
					MissionDefs.SetProgress(theLot.lotLvl);
				}
			}

			if (playSound) {
				// Save state if it's good to do so
				if ((System.DateTime.Now.Ticks - Player.LastSaveTicks) > 100000000L) {
					
					Player.Save ();

				}
			}

			// EZCheck tuz
			if (Player.boostLeft == 0 && Player.keys == 0 && Player.cityLvl == 1 && Player.tutStep == -1) {
				int cnt = 0;
				for(int i = 0; i < lots.Length; i++) {
					if(!lots[i].IsSpecial() && lots[i].IsEmpty()) {
						cnt++;
					}
				}
				if(cnt == 2) {
					NavController.ShowDialog ("Double Time Demo", "Double Time is a boost that can be started from the green <b>Boosts</b> menu. Here is a free demo!", string.Empty, "Double Time", HandleDoubleTimeDemoDlg);
				}
			}

		}

		// When population outgrows the power limit, the power lot gains a level and a new building
		// at once, if a building exists for that level.
		if(instance.GetPopulation() > PowerPopLimit()) {
			DSO newInfo = 
				BuildingDefs.randInfo (instance.powerLot.lotSize, instance.powerLot.type, instance.powerLot.lotLvl + 1);
			Debug.Log("newInfo: " + (newInfo != null ? newInfo["fab"] : null));
			if (newInfo != null) {
				instance.powerLot.lotLvl++;
				instance.powerLot.MakeEmpty ();
				instance.powerLot.SetBuilding (newInfo);
			}
		}
	}

	public void HandleDoubleTimeDemoDlg(int btnIndex, DlgStub dlg) {
		// boostLeft counts seconds (Update subtracts real seconds), so dtDuration is taken as
		// minutes.
		Player.boostLeft = BoostMenu.dtDuration * 60;
	}
	
	public long GetLastEarnTime () {
		
		return lastEarningsTime;
		
	}
	
	/// <summary>
	/// Counts lots that are not special, built or not.
	/// </summary>
	public int NormalLotCount () {
		
		int cnt = 0;
		for (int i = 0; i < lots.Length; i++) {
			if (!lots [i].IsSpecial ()) {
				cnt++;
			}
		}
		return cnt;
	}
	
	public double NextUpgradeCost () {
		return nextUpgradeCost;
	}
	
	public int NextLotUpgradeLvl () {
		return nextLotUpgradeLvl;
	}
	
	/// <summary>
	/// Lot income plus flat per-second amounts per unlocked vehicle, per person and per power
	/// level, plus power income per owned lot. The total is then raised 1% per key spent: 25 keys
	/// gives x1.25.
	/// </summary>
	double GetEarnings(float seconds) {
		double sum = 0;
		for (int i = 0; i < lots.Length; i++) {
			sum += lots [i].EarningsForSeconds (seconds);
		}

		sum += (carsUnlocked * UpgradeDefs.GetVar (UpgradeVar.CarEarnAmt) * seconds * (1 + UpgradeDefs.GetVar (UpgradeVar.CarEarnMult)) * (1 + UpgradeDefs.GetVar (UpgradeVar.VehicleEarnMult)));

		sum += (planesUnlocked * UpgradeDefs.GetVar (UpgradeVar.PlaneEarnAmt) * seconds * (1 + UpgradeDefs.GetVar (UpgradeVar.PlaneEarnMult)) * (1 + UpgradeDefs.GetVar (UpgradeVar.VehicleEarnMult)));


		sum += (boatsUnlocked * UpgradeDefs.GetVar (UpgradeVar.BoatEarnAmt) * seconds * (1 + UpgradeDefs.GetVar (UpgradeVar.BoatEarnMult)) * (1 + UpgradeDefs.GetVar (UpgradeVar.VehicleEarnMult)));

		sum += (GetPopulation () * UpgradeDefs.GetVar (UpgradeVar.PopEarnAmt) * seconds);
		if (powerLot != null) {
			sum += (powerLot.lotLvl * UpgradeDefs.GetVar(UpgradeVar.PowerEarnAmt) * seconds);
			sum += PowerEarningForTime (seconds);
		}

		// KEYSPENT - Keys spent toward unlocks give a flat 1% cash bonus each.
		sum *= (1.0 + Player.keysSpent / 100.0);

		return sum;
	}

	public double GetPopulation () {
		return smallLotsOwned * popPerSmallLot + largeLotsOwned * popPerLargeLot;
	}
	
	public double PopGrowth (double awayEarning) {
		// One unit per 10000 coins, rounded down: 25000 gives 2.
		return Mathf.Floor ((float)awayEarning / 10000f);
	}
	
	void DoEarnings(float seconds) {
		// Negative coins are raised to 0 before income is added.
		if (Player.coins < 0) {
			Player.coins = 0;
		}

		double earned = GetEarnings (seconds);

		Player.coins += earned;
		Player.earnRate = earned / seconds;
		totalEarn += earned;

		if (bankEarn > 0) {
			bankEarn += (earned * InvestRate);
		}

		// UTC, matching HandleAbsence's UtcNow arithmetic.
		lastEarningsTime = DateTime.UtcNow.Ticks;
	}
	
	private void HandleRayHits(RaycastHit[] hits) {

		// if there's no ray hits get outta here!  Initializing to first hit seemed to bug on cars, although there was only one.
		if (hits.Length == 0 || NavController.IsShowingDialog() || Hud.instance.showingMenu != null || (System.DateTime.Now.Ticks - Hud.instance.lastToggleTicks) < 5000000f) {
			return;
		}

		// hits[0] is the fallback. A coin-carrying plane, car or boat wins at once; otherwise the
		// last lot hit is kept. Road points are skipped.
		RaycastHit rayHit = hits [0];
		foreach (RaycastHit hit in hits) {
			Debug.Log ("City.HandleRayHit: " + hit.collider.name);
			
			if(hit.transform.GetComponentInParent<CarPoint>() != null) {
				continue;
			}
            else if (hit.transform.GetComponentInParent<Airplane>() != null && hit.transform.GetComponentInParent<Airplane>().HasCoin())
            {
                rayHit = hit;
                break;
            }
            else if (hit.transform.GetComponentInParent<Car>() != null && hit.transform.GetComponentInParent<Car>().HasCoin())
            {
                rayHit = hit;
                break;
            }
            else if (hit.transform.GetComponentInParent<Boat>() != null && hit.transform.GetComponentInParent<Boat>().HasCoin())
            {
                rayHit = hit;
                break;
            }
            else if (hit.transform.GetComponentInParent<Lot>() != null) {
				rayHit = hit;
			}
		}
		Lot lot = rayHit.transform.GetComponentInParent<Lot> ();
		Car car = rayHit.transform.GetComponentInParent<Car> ();
		Boat boat = rayHit.transform.GetComponentInParent<Boat> ();
		Airplane airplane = rayHit.transform.GetComponentInParent<Airplane> ();

		// A vehicle can be touched along with its lot, but the lot tap below is dropped when a
		// plane or car was hit, and always in photo mode.
		if (airplane != null) {
			airplane.HandleTouch ();
		}

		// we actually want one of both;  keep this in mind if we rearrange the code
		if (car != null) {
			car.HandleTouch ();
		}
		if (boat != null) {
			boat.HandleTouch ();
		}
		if (!bokeh && airplane == null && car == null && lot != null) {
			lot.HandleTouch (touchStartTime);
		}
		


	}

	/// <summary>
	/// Picks a random road point and gives up for this frame if any car is within 15 units. It then
	/// faces the new car opposite the point's turn direction and records that point as its last
	/// turn.
	/// </summary>
	void TrySpawnCar() {
		Car.CheckPoints ();

		GameObject spawnPointObj = Car.turnPoints [RXRandom.Range (0, Car.turnPoints.Length)];
		CarPoint spawnPointCarPoint = spawnPointObj.GetComponent<CarPoint> ();
		
		for(int p = 0; p < roadCars.Count; p++) {
			float dist = (spawnPointObj.transform.position - roadCars[p].transform.position).magnitude;
			if (dist < 15f) {
				return;
			}
		}

		// Each car model is used cityLvl times: in city 3 the seventh car (count 6) uses model 2.
		string prefab = (string) CarDefs.infos [roadCars.Count / Player.cityLvl] ["fab"];

		Quaternion quat = new Quaternion ();
		quat.SetLookRotation (-spawnPointCarPoint.vectorFromDir (spawnPointCarPoint.GetTurn ()), Vector3.up);
		GameObject newCarObj = Instantiate(Resources.Load("Prefabs/" + prefab), spawnPointObj.transform.position, quat) as GameObject;
		newCarObj.transform.SetParent (carContainer.transform, true);

		Transform[] children = newCarObj.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in children) {
			child.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
		}
		
		newCarObj.GetComponent<Car> ().lastTurnPoint = spawnPointObj;
		
		roadCars.Add (newCarObj);
	}

	void TrySpawnPlane() {
		// The next plane's model and speed come from the entry at the current plane count, so
		// PlaneDefs needs an entry per unlocked plane.
		string prefab = (string) PlaneDefs.infos [airPlanes.Count] ["fab"];
		float speed = (float)((double)PlaneDefs.infos [airPlanes.Count] ["speed"]);
		
			GameObject newPlaneObj = Instantiate(Resources.Load("Prefabs/" + prefab)) as GameObject;
			newPlaneObj.GetComponent<Airplane>().SetSpeed(speed);
			newPlaneObj.GetComponent<Airplane> ().Respawn();
			newPlaneObj.transform.SetParent (gameObject.transform, true);
		
			Transform[] children = newPlaneObj.GetComponentsInChildren<Transform>(true);
			foreach(Transform child in children) {
				child.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
			}
		
		
		
			airPlanes.Add (newPlaneObj);

	}

	void TrySpawnBoat() {
		Boat.CheckPoints ();
        
		// The upper bound of Length - 2 keeps the last turn points out of the spawn choice.
		GameObject spawnPointObj = Boat.turnPoints [RXRandom.Range (0, Boat.turnPoints.Length-2)];
		
		for(int j = 0; j < boats.Count; j++) {
			float dist = (spawnPointObj.transform.position - boats[j].transform.position).magnitude;
			// Boats keep at least 300 units apart at spawn; a spawn blocked here is retried on a
			// later frame.
			if (dist < 300f) {
				return;
			}
		}
		
		
		string prefab = (string) BoatDefs.infos [boats.Count] ["fab"];
		float speed = (float)(double)BoatDefs.infos [boats.Count] ["speed"];

		GameObject newBoatObj = Instantiate(Resources.Load("Prefabs/" + prefab)) as GameObject;
		newBoatObj.GetComponent<Boat>().SetSpeed(speed);
		newBoatObj.GetComponent<Boat> ().Respawn(spawnPointObj);
		newBoatObj.transform.SetParent (gameObject.transform, true);
		
		Transform[] children = newBoatObj.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in children) {
			child.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
		}
		
		boats.Add (newBoatObj);
        
	}

	void OnApplicationPause(bool pauseStatus) {
		Debug.Log("OnApplicationPause: " + pauseStatus);
		// On pause, any pending notifications are replaced with a single one set for when the bank
		// cap is reached; then the game saves and pushes to the server. On resume, the awake clock
		// restarts and time away since the last earnings is paid through HandleAbsence.
		if (pauseStatus) { // we're gonna take that to mean that we're pausing
						   // use notification center to schedule a local notification for when the bank min cap is reached
			NBNotificationManager.CancelAllNotifications ();
			NBNotificationManager.ScheduleNotification(DateTime.UtcNow.AddSeconds(BankMinCap() * 60f), "Bank Full!", "Your city's bank vault is full!", "Bity City", 1);
			Player.Save ();
			NBSync.pushToServer ();

		} else {
			_awakeTime = System.DateTime.Now.Ticks;
			NBNotificationManager.CancelAllNotifications ();
			HandleAbsence (lastEarningsTime);

			// smell: This hits the network but does nothing if the data shouldn't be pulled
			NBSync.getSaveIfNeeded();

			Resources.UnloadUnusedAssets();

		}
	}

	// Tracking how long the player has been awake
	public static long AwakeTickTime() {
		// Ticks since Start or since the last resume; 0 when there is no city.
		if(instance == null) {
			return 0;
		}

		return System.DateTime.Now.Ticks - instance._awakeTime;
	}

	// our bank generates a percentage of what we'd earn whilst we're gone, up to its minimum cap
	public void HandleAbsence(long leftTicks) {
		// Integer tick division gives whole seconds before the float conversion.
		float secsAway = ((DateTime.UtcNow.Ticks - leftTicks) / TimeSpan.TicksPerSecond);
		if (secsAway > BankMinCap() * 60) {
			secsAway = BankMinCap() * 60;
		}

		// compute away coins as a percentage of what would normally be achieved during the same amount of time
		double awayCoins = GetEarnings (secsAway) * BankPercentage () / 100;

		Debug.Log ("secsAway = " + secsAway);
		Debug.Log ("awayCoins = " + awayCoins);

		totalEarn += awayCoins;
		if (secsAway >= 60 && awayCoins > 0) {
			double investAmt = 0;
			string investStr = string.Empty;
			if (investAmt > 1) {
				investStr = "\n<sprite=0>" + Hud.PreSufStr(investAmt) + Hud.NumSuffix(investAmt);
			}
			NavController.ShowDialog (
				"Welcome Back!",
				"While away your city gained\n\n<size=+10><sprite=1><b>" + Hud.PreSufStr(awayCoins) + Hud.NumSuffix(awayCoins) + investStr + "\n<size=-8><color=#777777>Save more by upgrading your bank!",
				string.Empty,
				"Collect",
				HandleAbsenceDialog,
				awayCoins
			);
		} else {
			Player.coins += awayCoins;
		}
	}

	public void HandleAbsenceDialog(int btnIndex, DlgStub dlg) {
		// The amount travels in the dialog's data, as passed from HandleAbsence.
		double awayCoins = (double)dlg.data;
		Debug.Log ("HandleDlg, awayCoins: " + awayCoins);
		Player.coins += awayCoins;
		Player.Save();
	}

	public void HandleInvestmentProfitDialog(int btnIndex, DlgStub dlg) {
		double plusCoins = (double)dlg.data;
		Debug.Log ("HandleInvestmentProfitDialog, giveCoins: " + plusCoins);
		Player.coins += plusCoins;
		// Paying out resets the bank marker so investment stops accruing until it is set again.
		// Button 0 also focuses the bank.
		bankEarn = double.MinValue;
		Player.Save ();

		if (btnIndex == 0) { // refocus on bank
			Hud.ShowBuildingFocus (bankLot);
		}
	}

	// CHEATO
	static double AUTOLotCosts = 0;
	public static DateTime AUTOSTARTTIME;

	/// <summary>
	/// Buys the first affordable normal lot still at level 1 and builds on it at once.
	/// </summary>
	static void AUTOTryBuyLot() {
		// try to buy a lot
		Lot toBuyLot = null;
		for(int l = 0; l < instance.lots.Length; l++) {
			// get a starting lot first
			if(!instance.lots[l].IsSpecial()) {
				if(instance.lots[l].rawLotLvl == 1 && Player.coins >= LotPurchasePrice(instance.lots[l])) {
					toBuyLot = instance.lots[l];
					break;
				}
			}
		}
		if (toBuyLot != null && Player.coins >= LotPurchasePrice(toBuyLot)) {
			AUTOLotCosts += LotPurchasePrice(toBuyLot);
			Player.coins -= LotPurchasePrice(toBuyLot);
			toBuyLot.lotLvl++;
			instance.totalLotLvls +=1;
			instance.DoBuildingUpgrade();
			AUTOInteractions++;
		}
	}
	static void AUTOTryBuildLot() {
		// PowerUpgradePrice is infinite, so the else branch always runs. That branch keeps
		// construction below owned lots minus one.
		if(Player.coins > PowerUpgradePrice(0)) {
			Lot l = instance.powerLot;
			DSO newInfo = BuildingDefs.randInfo(l.lotSize, l.type, l.lotLvl + 1);
			if(newInfo != null) {
				Player.coins -= PowerUpgradePrice(0);
				l.lotLvl++;
				l.MakeEmpty();
				l.SetBuilding(newInfo);
				AUTOInteractions++;
			}		
		} else {
			if(Hud.IsBuildEnabled()) {
				if (instance.constructionCount() < (instance.smallLotsOwned + instance.largeLotsOwned - 1)) {
					instance.DoBuildingUpgrade();
				}
			}
		}
	}
	static long lastAutoUpgrade;

	static long AUTOInteractions = 0;

	/// <summary>
	/// Buys at most one upgrade per call: the first upgrade with a tier from 1 up to cityLvl that
	/// is below its max count and affordable. Cost = (bcp * RefAmt)^(1 + (count + 1) * eD); e.g. a
	/// base of 100 with eD .1 costs 100^1.1 ≈ 158.5 for the first purchase.
	/// </summary>
	static void AUTOTryBuyUpgrade() {
		lastAutoUpgrade = System.DateTime.Now.Ticks;

		for(int i = 0; i < UpgradeDefs.items.Count; i++) {
			DSO info = UpgradeDefs.items[i];

			if(info.ContainsKey("t") && ((int)info["t"] == 0)) {
				// skip, allows "tut_" upgrades to be filtered
				continue;
			}

				if(info.ContainsKey("id")) {
					int tier = (int)info["t"];
					string curID = (string)info["id"];
					int curCount = 0;
					int maxCount = (int)info["max"];
					double bcp = (double)info["bcp"];
					double iRate = (double)info["eD"];
					UpgradeVar uv = (UpgradeVar)info["var"];
					double vd = (double)info["varDelta"];
					if(UpgradeDefs.uCounts.ContainsKey(curID)) {
						curCount = UpgradeDefs.uCounts[curID];
					}
					
					if(curCount < maxCount && tier <= Player.cityLvl) {
						double cost = Mathf.Pow((float)(bcp * UpgradeDefs.RefAmt), (float)(1 + ((curCount+1) * iRate)));
						if(Player.coins > cost) {
							Player.coins -= cost;
							curCount++;
							
							UpgradeDefs.uCounts[curID] = curCount;
							
							UpgradeDefs.IncVar(uv, vd);
						
							Player.pig += tier;
							NBSoundManager.PlaySound("upgrade");
							
							AUTOInteractions++;
							
							return;
						}

					}
				}

		}
	}



	static void AUTOTryBuyCar() {
		// Stops at the number of defined models, which also bounds the index that TrySpawnCar
		// reads.
		if (Player.coins > CarCost (carsUnlocked) && carsUnlocked < CarDefs.infos.Count) {
			Player.coins -= CarCost (carsUnlocked);
			carsUnlocked++;
			AUTOInteractions++;
		}
	}

	static void AUTOTryBuyPlane() {
		// Cities without an airport never buy planes.
		if(instance.airLot == null) {
			return;
		}
		if (Player.coins > PlaneCost (planesUnlocked) && planesUnlocked < PlaneDefs.infos.Count) {
			Player.coins -= PlaneCost (planesUnlocked);
			planesUnlocked++;
			AUTOInteractions++;
		}
	}

	static void AUTOTryBuyBoat() {
		// Cities without a port never buy boats.
		if(instance.boatLot == null) {
			return;
		}
		if (Player.coins > BoatCost (boatsUnlocked) && boatsUnlocked < BoatDefs.infos.Count) {
			Player.coins -= BoatCost (boatsUnlocked);
			boatsUnlocked++;
			AUTOInteractions++;
		}
	}

    /// <summary>
    /// Defaults, replaced in Awake by the minScroll and maxScroll marker positions when the scene
    /// has them.
    /// </summary>
    public Vector3 minScroll = new Vector3(-600, 0, -500);
    public Vector3 maxScroll = new Vector3(150, 0, 40);

    GameObject scrollCenter = null;

    static Action<bool, string, string, string> hx = null;

    static Action<string> hy = null;

}
