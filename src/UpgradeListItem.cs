/*
 * One row of the upgrade list. Populate stores the definition, and each frame the row recomputes
 * three things: the bought count from UpgradeDefs.uCounts, the next price and whether it can be
 * afforded. Epic rows (tier 0) are paid in bux and others in coins. A purchase records the new
 * count, applies the variable change, adds the tier to Player.pig and saves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeListItem : MonoBehaviour {

	public TextMeshProUGUI uTitle, uDesc, uCount, btnText, btnCost;
	public Image uIcon;
	public Button uBtn;

	DSO def;

	void Update() {
		UpdateVarLbls();
	}

	public void Populate(DSO uDef) {
		def = uDef;
		uTitle.text = (string)def["title"];
		btnText.text = (string)def["btn"];
		uIcon.overrideSprite = Resources.Load<Sprite>("Sprites/" + (string)def["icon"]);
		UpdateVarLbls();
	}

	int Count() {
		string id = (string)def["id"];
		return UpgradeDefs.uCounts.ContainsKey(id) ? UpgradeDefs.uCounts[id] : 0;
	}

	bool Epic() {
		return (int)def["t"] == 0;
	}

	// Priced as City.AUTOTryBuyUpgrade prices the next one; epic ones in whole bux.
	double Cost() {
		// Worked in float. Example: bcp 2, RefAmt 10 and eD 0.1 give 20^1.1 ≈ 27.0 for the first
		// purchase and 20^1.2 ≈ 36.4 for the second.
		double c = Mathf.Pow((float)((double)def["bcp"] * UpgradeDefs.RefAmt), (float)(1 + (Count() + 1) * (double)def["eD"]));
		return Epic() ? (int)c : c;
	}

	bool CanBuy() {
		return Count() < (int)def["max"] && (Epic() ? Player.bux : Player.coins) >= Cost();
	}

	void UpdateVarLbls() {
		int cnt = Count();
		// Shows the total effect bought so far, or one step before the first purchase.
		uDesc.text = ((string)def["desc"]).Replace("[amt]", ((int)def["dispDelta"] * Math.Max(1, cnt)).ToString("n0"));
		uCount.text = cnt + "/" + (int)def["max"];
		double cost = Cost();
		btnCost.text = cnt >= (int)def["max"] ? "MAX" : "<sprite=" + (Epic() ? 2 : 1) + ">" + Hud.PreSufStr(cost) + Hud.NumSuffix(cost);
		uBtn.interactable = CanBuy();
	}

	public void HandleUpgradeButton() {
		// Checked again so a stale enabled button cannot buy.
		if (!CanBuy()) {
			return;
		}

		if (Epic()) {
			Player.bux -= (int)Cost();
		} else {
			Player.coins -= Cost();
		}
		UpgradeDefs.uCounts[(string)def["id"]] = Count() + 1;
		UpgradeDefs.IncVar((UpgradeVar)def["var"], (double)def["varDelta"]);
		Player.pig += (int)def["t"];
		NBSoundManager.PlaySound("upgrade");

		UpgradeList.upgradeMade = true;
		UpdateVarLbls();
		Player.Save();
	}
}
