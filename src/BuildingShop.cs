/*
 * Shows building definitions split into locked and unlocked lists, with a spinning 3D model of the
 * focused building and a button that spends keys to unlock it. InitCategory builds and sorts both
 * lists, picks a tab and focuses the first entry through SetDSO. SetDSO replaces the model and
 * then refreshes stats, button text and button state. UpdateLotInfo sets focusCost from focusDSO,
 * so it must run before SetUpgradeBtnText and CheckUpgradeBtnEnabled read it. Switching tabs or
 * closing destroys this object; switching asks Hud to open a fresh shop for the other category.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelbeLix;
using MelvaFen;
using TMPro;
using UnityEngine.UI;
using System.Linq;

public class BuildingShop : MonoBehaviour {

	public GameObject modelPos;
	public TextMeshProUGUI buildingNameText, buildingLevelText,buildingStatsText,keyCountText,totalEarnBoostText;
	public Button upgradeButton,UnlockedTabBtn,LockedTabBtn,LeftButton,RightButton;
	public TextMeshProUGUI upgradeBtnText,upgradeBtnTitle;
	/// <summary>
	/// Model currently on display; Update does nothing while it is null.
	/// </summary>
	GameObject bmodel;


	DSO focusDSO; 
	double focusCost;
	/// <summary>
	/// rotateModel drives the idle spin and is cleared once the player grabs the model; lockedCat
	/// records which list the arrows and the "n of m" label use.
	/// </summary>
	bool rotateModel = true,lockedCat;

	List<DSO> lockedInfos,unlockedInfos;



	/// <summary>
	/// Only has an effect if a building is already focused, because UpdateLotInfo returns early on
	/// a null focusDSO.
	/// </summary>
	void Start () {
		UpdateLotInfo ();
	}

	bool draggingModel;
	Vector3 lastDragPoint;
	// Update is called once per frame
	void Update () {
		if (bmodel == null)
			return;
		
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform.gameObject != null) {
					Debug.Log ("GameObject tapped: " + hit.transform.gameObject.name);
					// Only hits on the model or its children start a drag. SetDSO enlarges the
					// model's collider so these hits are easier to get.
					if (hit.transform.IsChildOf(bmodel.transform)) {
						Debug.Log ("BMODEL TAPPED!");
						rotateModel = false;
						draggingModel = true;
						lastDragPoint = Input.mousePosition;
					} else {
						draggingModel = false;
					}
				} else {
					draggingModel = false;
				}
			}
		} else
		if (Input.GetMouseButton(0)) {
			if (draggingModel) {
				// Rotation follows the horizontal pointer movement at one degree per pixel, so a
				// 10-pixel drag to the right turns the model -10 degrees about Y.
				float xDelta = (Input.mousePosition-lastDragPoint).x;
				bmodel.transform.Rotate (Vector3.up, -xDelta);
				lastDragPoint = Input.mousePosition;
			}
		} else
		if (Input.GetMouseButtonUp(0)) {
			draggingModel = false;
		}

		// Idle spin of 3 degrees per second, which stops for good once the player drags until
		// another building is focused.
		if (rotateModel)
			bmodel.transform.Rotate (Vector3.up, Time.deltaTime * 3);

		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped ();
		}
	}



	public void InitCategory(bool locked) {
		lockedInfos = BuildingDefs.BuildingInfoList(true);
		unlockedInfos = BuildingDefs.BuildingInfoList (false);

		// Sorts by the number before the first dash in "lvl" and then by type, descending. For
		// example, "12-15" sorts as 12. A value that is not numeric makes int.Parse throw.
		lockedInfos = lockedInfos.OrderBy(dict => int.Parse(dict["lvl"].ToString().Split('-')[0])).ThenByDescending(dict => dict["type"]).ToList();
		unlockedInfos = unlockedInfos.OrderBy(dict => int.Parse(dict["lvl"].ToString().Split('-')[0])).ThenByDescending(dict => dict["type"]).ToList();

		// An empty list forces the other tab, so the [0] lookup below is taken from a list that
		// has entries.
		if (lockedInfos.Count == 0) locked = false; else if (unlockedInfos.Count == 0) locked = true;

		// The unlock button exists only on the locked tab. The current tab is underlined, darkened
		// and made non-clickable, and the other tab stays clickable.
		upgradeButton.gameObject.SetActive(locked);
		UnlockedTabBtn.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = (locked?string.Empty:"<u>")+"Unlocked ("+unlockedInfos.Count+")";
		LockedTabBtn.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = (locked?"<u>":string.Empty)+"Locked ("+lockedInfos.Count+")";
		UnlockedTabBtn.interactable = locked;
		LockedTabBtn.interactable = !locked;
		lockedCat = locked;
		Color activeTabClr = RXColor.GetColorFromHex(0x333333);
		Color inactiveTabClr = RXColor.GetColorFromHex(0xAAAAAA);

		LockedTabBtn.gameObject.GetComponentInChildren<Image>().color = locked?activeTabClr:inactiveTabClr;
		UnlockedTabBtn.gameObject.GetComponentInChildren<Image>().color = !locked?activeTabClr:inactiveTabClr;

		SetDSO ((locked?lockedInfos:unlockedInfos)[0]);
	}

	public void SetDSO(DSO dso) {
		if (dso == null) return;

		rotateModel = true;
		draggingModel = false;
		focusDSO = dso;

		Debug.Log ("SetDSO: "+dso["name"]);
		Color zoneColor = ZoneColors.TypeColor ((ZoneType)dso ["type"]);
		buildingNameText.transform.parent.gameObject.GetComponent<Image> ().color = zoneColor;
		// The old model's mesh is destroyed immediately, not at the end of the frame, so it is
		// gone before the new prefab is parented under modelPos.
		MeshRenderer bmr = modelPos.GetComponentInChildren<MeshRenderer>();
		if (bmr != null)
			GameObject.DestroyImmediate (bmr.gameObject);


		string bfabName = dso["fab"] as string;
		Debug.Log ("bfabname: "+bfabName);
		bmodel = Instantiate(Resources.Load ("Prefabs/"+bfabName)) as GameObject;

		BoxCollider bcol = bmodel.GetComponentInChildren<MeshRenderer> ().gameObject.AddComponent<BoxCollider> ();
		// Doubles the collider's size on every axis so taps near the mesh still start a drag.
		bcol.size = new Vector3 (bcol.size.x * 2f, bcol.size.y * 2f, bcol.size.z*2f);

		foreach (Transform t in bmodel.GetComponentsInChildren<Transform>(true)) {
			// Passing true also moves inactive children to the UI layer.
			t.gameObject.layer = LayerMask.NameToLayer ("UI");
		}

		bmodel.transform.SetParent (modelPos.transform, false);
		bmodel.transform.localPosition = Vector3.zero;
		bmodel.transform.Rotate (Vector3.up, -45f);

		int fsize = int.Parse(dso["size"].ToString());
		// Scale is inversely proportional to the building's size, so it is 2 for size 16, 1 for
		// size 32 and 0.5 for size 64.
		float nrm = 32 / (float)fsize;
		bmodel.transform.localScale = new Vector3 (nrm,nrm,nrm);
		buildingNameText.text = "<b>" + dso["name"];

		List<DSO> cinfos = lockedCat ? lockedInfos : unlockedInfos;
		// Shows the building's position in the current list, such as "3 of 12".
		buildingLevelText.text = (cinfos.IndexOf(dso)+1).ToString() + " of " + cinfos.Count.ToString();


		UpdateLotInfo ();
		SetUpgradeBtnText ();
		CheckUpgradeBtnEnabled ();


	}

	void UpdateLotInfo() {

		if (focusDSO == null) return;

		string lvlstr = focusDSO["lvl"] as string;
		string mlvl =  lvlstr.Split('-')[0];

		if (focusDSO.ContainsKey ("cost")) {
			// An explicit "cost" must be a boxed int for this cast. Without one, the cost is the
			// minimum level times 10, so level 7 costs 70. The same number is shown as the
			// permanent earning boost percentage.
			focusCost = (int)focusDSO ["cost"];
		} else {
			focusCost = double.Parse (mlvl) * 5 * 2;
		}

		string stats = "<color=#555555>Min Level:</color> " + mlvl;
		stats += "\n<color=#555555>Zone:</color> " + ((ZoneType)focusDSO["type"]).ToString();
		stats += "\n<color=#555555>Perm. Earning Boost:</color><color=#008331FF> +" + focusCost+"%";
		buildingStatsText.text = stats;

		keyCountText.text = "<sprite=5>" + Player.keys.ToString("n0");
		// Total keys spent are shown as the player's overall boost percentage.
		totalEarnBoostText.text = "Total Earning\nBoost: <b><color=#008331FF>+"+Mathf.RoundToInt((float)Player.keysSpent)+"%";


	}

	void NextBuilding(int dir) {

		List<DSO> cinfos  = lockedCat ? lockedInfos : unlockedInfos;
		int cid = cinfos.IndexOf (focusDSO);


		int newid = cid + dir;
		// Wraps in both directions: left from the first entry goes to the last, and right from the
		// last goes to the first.
		if (newid < 0) {
			newid = cinfos.Count - 1;
		} else if (newid > cinfos.Count-1) {
			newid = 0;
		}
		

		NBSoundManager.PlaySound ("woosh");
		SetDSO(cinfos[newid]);
	}

	public void LeftTapped(){
		NextBuilding (-1);
	}

	public void RightTapped() {
		NextBuilding (1);
	}

	public void UnlockedTabTapped() {
		Debug.Log ("UnlockedTabTapped");
		// Switches tabs by destroying this shop without showing the main menu and then opening a
		// new shop for the requested category.
		CloseTapped (false);
		Hud.ShowBuildingShop (false);
	}

	public void LockedTabTapped() {
		Debug.Log ("LockedTabTapped");
		CloseTapped (false);
		Hud.ShowBuildingShop (true);
	}


	void SetUpgradeBtnText() {
		upgradeBtnTitle.text = Player.buildings.ContainsKey((string)focusDSO["fab"]) ? "Unlocked!" : "Unlock";
		upgradeBtnText.text = "<sprite=5>"+focusCost.ToString("n0");
	}

	void CheckUpgradeBtnEnabled() {
		// Both sides are rounded before they are compared, so 69.6 keys can pay a cost of 70.
		upgradeButton.interactable = !Player.buildings.ContainsKey ((string)focusDSO["fab"]) && Math.Round(Player.keys) >= Math.Round(focusCost);
	}

	public void UpgradeTapped() {
		// A building that is already owned is not charged again, but the sound, refresh, save and
		// score submit still run.
		if (!Player.buildings.ContainsKey ((string)focusDSO ["fab"])) {
			Player.buildings.Add ((string)focusDSO ["fab"], 1);
			Player.keys -= focusCost;
			Player.keysSpent += Mathf.Round((float)focusCost);
		}

		NBSoundManager.PlaySound ("Construction");
		UpdateLotInfo ();
		SetUpgradeBtnText ();
		CheckUpgradeBtnEnabled ();

		Player.Save ();
		// The total keys spent is posted as the score for the keys board.
		NBSocial.SubmitScore ((long)Player.keysSpent, NBSocial.BoardIdKeys);
	}

	public void CloseTapped() {
		CloseTapped (true);
	}

	public void CloseTapped(bool showMainMenu) {
		Debug.Log ("CloseTapped()");
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons (false);
		// Destroy takes effect at the end of the frame, so the main menu call below still runs.
		Destroy (gameObject);

		if (showMainMenu) {
			Hud.ShowMainMenu ();
		}
	}

}
