/*
 * Manages one city lot: its building model, a timed construction cycle and its income.
 * StartConstruction stores the target info and a finish time and shows a crane model. Once that
 * time passes, Update swaps the crane for the target building sunk fully below ground, then raises
 * it a little each frame until it rests at y = -1. lotLvl adds an upgrade bonus for lots that are
 * not special, and EarningsForSeconds caches a per-second base rate keyed on that level.
 * SetBuilding acts only on an empty lot, so replacing a model needs MakeEmpty first.
 */
using UnityEngine;
using System;

public class Lot : MonoBehaviour {
	public GameObject building;
	private MeshRenderer lotMesh;
	public int lotSize;
	public ZoneType type;
	public bool historical;
	public string ForceFab;
	public DateTime constructTime;
	public float bRot;
	/// <summary>
	/// Target info while constructing; non-null means construction is in progress.
	/// </summary>
	private DSO toBuild;
	public DSO buildingInfo;
	
	private double eBase;
	private double eBasePerSec;
	/// <summary>
	/// Level that eBasePerSec was computed for; levels start at 1, so 0 forces a recompute.
	/// </summary>
	private int rateLotLvl;
	
	private int _lotLvl = 1;
	
	public static ZoneType RandomType() {
		// Maps the remainder 0, 1 or 2 to a zone; if Int() can return a negative value, the
		// negative remainder falls to the default case.
		switch(RXRandom.Int()%3) {
			case 0:
				return ZoneType.Residential;
			case 1:
				return ZoneType.Business;
			case 2:
				return ZoneType.Service;
			default:
				return ZoneType.Residential;
		}
	}
	
	private static float zLODMin = 100;
	private static float zLODMax = 300;
	
	private static float minShadowHeight = 8;
	
	private static Material defMat = null;
	
	private static Camera mainCam = null;
	
	/// <summary>
	/// Set in SetBuilding to a random value from zLODMin to zLODMax plus twenty times the building
	/// height.
	/// </summary>
	private float zLODVal;
	private bool lowLOD;
	
	private bool noShadows;
	
	private void Awake() {
		if(mainCam == null) { mainCam = Camera.main; }
		lotMesh = gameObject.GetComponentInChildren<MeshRenderer>();
		lotMesh.receiveShadows = true;
		
		// Special lots get a random building of their size, type and level at once rather than
		// waiting for construction.
		if(IsSpecial()) {
			DSO info = BuildingDefs.randInfo(lotSize, type, lotLvl);
			SetBuilding(info);
		}
	}
	
	void Start() {
		// Reading MeshFilter.mesh gives this lot its own mesh instance, so tinting every vertex
		// green leaves the shared asset untouched.
		Mesh md = GetComponentInChildren<MeshFilter>().mesh;
		Vector3[] verts = md.vertices;
		Color[] colors = new Color[verts.Length];
		for(int i=0;i<verts.Length;i++) {
			colors[i] = Color.green;
		}
		md.colors = colors;
	}
	
	void Update() {
		// Editor-only hook: a set ForceFab replaces any other model with that prefab and marks the
		// lot historical so its rotation is not re-rolled.
		if(Application.isEditor && !string.IsNullOrEmpty(ForceFab)) {
			if(IsEmpty()) {
				SetBuilding(BuildingDefs.infoWithFab(ForceFab));
				historical = true;
			} else {
				string curFab = buildingInfo["fab"];
				if(curFab != ForceFab) {
					MakeEmpty();
					SetBuilding(BuildingDefs.infoWithFab(ForceFab));
					historical = true;
				}
			}
		}
		
		if(toBuild!=null && DateTime.Now >= constructTime) {
			MakeEmpty();
			SetBuilding(toBuild);
			// Sinks the new building by its full height so the rise branch below can lift it into
			// view.
			building.transform.localPosition = new Vector3(
				0,
				-building.GetComponentInChildren<MeshRenderer>().bounds.size.y,
				0);
			
			type = toBuild["type"]; // NBSync -> SaveState
			toBuild = null;
			// The rate cached while under construction is worked out again.
			rateLotLvl = 0;
			Hud.instance.UpdatePop(); // NBSO

			// fancy coin count float
			string earnStr = "lvl "+lotLvl.ToString();
			double earnAmt = UpgradeDefs.GetVar(UpgradeVar.BuildEarnAmt);
			if(earnAmt > 0) {
				earnStr += "\n<sprite=1>"+Hud.PreSufStr(earnAmt)+Hud.NumSuffix(earnAmt);
				Player.coins += earnAmt;
			}
			Hud.FloatText(earnStr,gameObject.transform.position);
			
			// The count includes this lot, since its buildingInfo already names the new fab.
			if(MissionDefs.CurMissionType() == MissionType.HaveNumFabs) {
				string fabType = MissionDefs.CurrentMission()["fab"];
				int numFabs = 0;
				foreach(Lot lot in City.instance.lots) {
					if(lot.buildingInfo!=null && lot.buildingInfo["fab"]==fabType) {
						numFabs++;
					}
				}
				MissionDefs.SetProgress(numFabs);
			}
			
		} else if(toBuild == null && building != null) {
			// Rises at 60 units per second: a building sunk to -30 reaches -1 in just under half a
			// second, then is clamped to -1 exactly.
			if(building.transform.localPosition.y<-1) {
				building.transform.localPosition = new Vector3(0,
					building.transform.localPosition.y+60*Time.deltaTime, // NBO
					0);
				if(building.transform.localPosition.y>-1) {
					building.transform.localPosition = new Vector3(0,-1,0);
					
					// Tutorial step 1 advances after any building finishes rising; step 2 advances
					// only once the level reaches 5.
					if(Player.tutStep == 1) {
						Player.tutStep++;
						Hud.ShowCurrentTutStep();
					} else if(Player.tutStep == 2 && lotLvl >= 5) {
						Player.tutStep++;
						Hud.ShowCurrentTutStep();
						
					}
				}
			}
		}
	}

	/// <summary>
	/// Stored level without the upgrade bonus.
	/// </summary>
	public int rawLotLvl {
		get { return _lotLvl; }
	}
	
	public int lotLvl {
		get {
			if(IsSpecial()) {
				return _lotLvl;
			} else {
				// Example: _lotLvl 3 with an AddLotLvl of 2.0 gives 5; the cast truncates any
				// fractional bonus.
				return _lotLvl + (int)UpgradeDefs.GetVar(UpgradeVar.AddLotLvl); // NBO
			}
		}
		set {
			_lotLvl = value;
		}
	}
	// for special lots
	public bool IsSpecial() {
		return type == ZoneType.Bank || type == ZoneType.Cityhall || type == ZoneType.Parking ||
			type == ZoneType.Power || type==ZoneType.Airport || type==ZoneType.Port;
	}
	public bool isBuilding() {
		return toBuild!=null;
 	}
	
	/// <summary>
	/// Special lots return double.MaxValue as their price. Otherwise the price is lotSize raised to
	/// 1 + (lotLvl + 2) / 4: lotSize 32 at level 2 gives 32^2 = 1024.
	/// </summary>
	public double CostToBuild() {
		if(IsSpecial()) {
			return double.MaxValue;
		} else {
			return Mathf.Pow(lotSize,1+(lotLvl+2)*.25f) ; // NBO
		}
	}

	public double EarningsForSeconds(float seconds) { // NBSO
		if(IsEmpty() || IsSpecial()) {
			return 0;
		} else {
			if(lotLvl!=rateLotLvl) {
				// Earning rate sync with SaveState
				eBasePerSec = (5*(isBuilding()?lotLvl-1:lotLvl) + Mathf.Pow(lotLvl,1.85f)) * (lotSize==32 ? 1 : 4);
				rateLotLvl = lotLvl;
			}

			eBase = eBasePerSec*seconds;
			
			switch(type) {
				case ZoneType.Residential:
					eBase *= 1 + UpgradeDefs.GetVar(UpgradeVar.ResEarnMult);	// NBO (full function)
					// Each demand category lowers earnings by 10%: a category of 2 multiplies by
					// 0.8, and a negative one raises it.
					eBase *= 1f + City.DemandCatForZone(ZoneType.Residential)*-.1f;
					break;
				case ZoneType.Business:
					eBase *= 1 + UpgradeDefs.GetVar(UpgradeVar.BusEarnMult);	// NBO (full function)
					eBase *= 1f + City.DemandCatForZone(ZoneType.Business)*-.1f;
					break;
				case ZoneType.Service:
					eBase *= 1 + UpgradeDefs.GetVar(UpgradeVar.ServEarnMult);	// NBO (full function)
					eBase *= 1f + City.DemandCatForZone(ZoneType.Service)*-.1f;
					break;
				default:
					break;
			}
			eBase *= 1 + UpgradeDefs.GetVar(UpgradeVar.AllLotMult);	// NBO (full function)
			if(lotSize > 32) {
				eBase *= 1 + UpgradeDefs.GetVar(UpgradeVar.LargeLotMult);	// NBO (full function)
			}
			
			return eBase;
		}
	}
	
	/// <summary>
	/// Routes a tap: a finished special lot opens its own list, any other finished lot opens the
	/// focus view, and an empty lot opens it only at raw level 1.
	/// </summary>
	public void HandleTouch(DateTime touchStartTime) {
		Debug.Log(gameObject.name+": HandleTouch!");
		if(building != null && toBuild == null) {
			// lot is not empty, and is not currently constructing
			if(IsSpecial()) {
				Debug.Log("Lot is special");
				// special lot options
				if(type == ZoneType.Parking) {
					Hud.ShowCarList();
				} else if(type == ZoneType.Airport) {
					Hud.ShowPlaneList();
				} else if(type == ZoneType.Port) {
					Hud.ShowBoatList();
				} else if(type == ZoneType.Cityhall) {
					Hud.ShowUpgradeList(false);
				} else if(type == ZoneType.Power) {
					Hud.ShowBuildingFocus(this);
				} else if(type == ZoneType.Bank) {
					Hud.ShowBuildingFocus(this);
				}
			} else {
				Debug.Log("Normal Lot");
				Hud.ShowBuildingFocus(this);
			}
		} else if(building == null && toBuild == null && rawLotLvl == 1) {
			// lot is empty, not currently constructing
			Debug.Log("Lot is EMPTY");
			Hud.ShowBuildingFocus(this);
		} else {
			Debug.Log("Catchall, rawLotLvl: "+rawLotLvl);
		}
	}
	
	private static DSO crane32Info;
	private static DSO crane64Info;
	
	public void StartConstruction(DSO bInfo) {
		toBuild = bInfo;
		buildingInfo = bInfo;
		// Example: lotLvl 5 with time offsets of 1 and 0 gives 4 seconds, halved to 2 at timeScale
		// 2; one second is the floor before scaling.
		float constTime = Mathf.Max(1, (float)(lotLvl - UpgradeDefs.GetVar(UpgradeVar.BuildTimeOff) - UpgradeDefs.GetVar(UpgradeVar.EpicBuildTimeOff)) ) / Time.timeScale;
		constructTime = DateTime.Now.AddSeconds(constTime);
		
		// The crane infos are loaded once and shared by all lots.
		if(crane32Info == null) {
			crane32Info = BuildingDefs.infoWithFab("32x000");
		}
		if(crane64Info == null) {
			crane64Info = BuildingDefs.infoWithFab("64x000");
		}
		SetBuilding(
			lotSize>32 ? crane64Info : crane32Info
		);
		building.transform.localPosition = new Vector3(0,-1,0);
	}
	
	public void SetBuilding(DSO bInfo) {
		if(bInfo==null) {
			return;
		}
		
		if(IsEmpty()) {
			// A crane has type Construction, so buildingInfo keeps the target set by
			// StartConstruction, and the rotation rolled here is reused when the finished building
			// replaces the crane.
			if(bInfo["type"]!=ZoneType.Construction) {
				buildingInfo = bInfo;
			} else if(!historical) {
				bRot = RXRandom.Range(0,2) * 90;
			}
			lotMesh.enabled = false;
			UnityEngine.Object temp = Resources.Load("Prefabs/"+bInfo["fab"]);
			GameObject bb = Instantiate(temp) as GameObject;
			bb.transform.SetParent(gameObject.transform, false);
			bb.transform.localPosition = new Vector3(0,-1,0); // NBO makerda
			if(!IsSpecial()) {
				bb.transform.Rotate(Vector3.up, bRot); // NBSO
			}
			// Strips the clone suffix so the object name matches the fab name.
			bb.name = bb.name.Replace("(Clone)", string.Empty);
			building = bb;
			
			// shadow handling
			float bh = building.GetComponentInChildren<MeshRenderer>().bounds.size.y;
			// Buildings shorter than 8 units cast no shadow.
			if(bh<minShadowHeight) {
				noShadows = true;
				building.GetComponentInChildren<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			} else {
				noShadows = false;
				building.GetComponentInChildren<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			}
			
			// LOD values
			zLODVal = RXRandom.Range(zLODMin,zLODMax);
			// Example: a roll of 200 and a height of 10 give 400, so taller buildings get a larger
			// value.
			zLODVal += bh*20;
			
			if(defMat == null) {
				defMat = Resources.Load("Materials/default") as Material;
			}
			building.GetComponentInChildren<MeshRenderer>().sharedMaterial = defMat;
			
			// The true argument includes inactive children, so every part lands on the same layer.
			foreach(Transform t in building.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
			}
			
			if(IsSpecial()) {
				// Special lots raise their collider to height 40, keeping its footprint.
				BoxCollider boxie = gameObject.GetComponentInChildren<BoxCollider>();
				boxie.size = new Vector3(boxie.size.x, 40, boxie.size.z);
			}
		} else {
			Debug.Log("Lot is not empty, can't set building!");
		}
	}
	
	public void MakeEmpty() {
		if(!IsEmpty()) {
			Destroy(building);
			building = null;
		}
	}
	
	public bool IsEmpty() {
		return building==null;
	}
}
