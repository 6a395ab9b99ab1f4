/*
 * Builds the airport list once, in Start: it swaps the template row for one PlaneListItem per
 * PlaneDefs entry and sizes the scroll content. Each frame it then rewrites the title with the
 * number of planes owned and their combined earning rate. Closing only deactivates the object, so
 * Start does not run again and the rows persist when the list is reopened.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Airport screen: one row per plane definition, as the Boat List. Cached by the Hud.
/// </summary>
public class PlaneList : MonoBehaviour {

	public GameObject ContentGO;
	public TextMeshProUGUI TitleText;

	void Start() {
		DestroyImmediate(ContentGO.GetComponentInChildren<PlaneListItem>().gameObject);
		Object uFab = Resources.Load("Prefabs/PlaneListItemFab");
		GameObject newGO = null;
		for (int d = 0; d < PlaneDefs.infos.Count; d++) {
			newGO = Instantiate(uFab) as GameObject;
			newGO.GetComponent<PlaneListItem>().Populate(PlaneDefs.infos[d], d);
			newGO.transform.SetParent(ContentGO.transform, false);
		}
		UpgradeList.FitContent(ContentGO, newGO, PlaneDefs.infos.Count);
	}

	void Update() {
		// Example: 3 planes, PlaneEarnAmt 10, PlaneEarnMult 0.5, VehicleEarnMult 0.2 and timeScale
		// 1 give 3 × 10 × 1.5 × 1.2 = 54 per second.
		double earnRate = City.planesUnlocked * UpgradeDefs.GetVar(UpgradeVar.PlaneEarnAmt) * (1 + UpgradeDefs.GetVar(UpgradeVar.PlaneEarnMult)) * (1 + UpgradeDefs.GetVar(UpgradeVar.VehicleEarnMult)) * Time.timeScale;
		TitleText.text = "Active Planes: " + City.planesUnlocked + "\n<size=-10><color=#777777>earning  <sprite=1>" + Hud.PreSufStr(earnRate) + Hud.NumSuffix(earnRate, false) + "/sec";

		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons(false);
		gameObject.SetActive(false);
	}
}
