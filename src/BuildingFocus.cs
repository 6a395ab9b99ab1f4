using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Info screen for an ordinary lot: an empty lot can be bought, an owned one shows its building.
/// </summary>
public class BuildingFocus : MonoBehaviour {

	public TextMeshProUGUI titleText, infoText, priceText;
	public Button buyButton;

	Lot lot;

	bool ForSale() {
		return lot.building == null && lot.rawLotLvl == 1;
	}

	public void SetLot(Lot l) {
		lot = l;
		string demand = l.type + " demand: <color=" + City.DemandColorForZone(l.type) + ">" + City.DemandStringForZone(l.type) + "</color>";
		if (ForSale()) {
			double price = City.LotPurchasePrice(l);
			titleText.text = "Empty Lot";
			infoText.text = demand;
			priceText.text = "Buy\n<sprite=1>" + Hud.PreSufStr(price) + Hud.NumSuffix(price);
		} else {
			double earn = l.EarningsForSeconds(1);
			titleText.text = (string)l.buildingInfo["name"];
			infoText.text = "lvl " + l.lotLvl + "\n<sprite=1>" + Hud.PreSufStr(earn) + Hud.NumSuffix(earn) + "/sec\n" + demand;
			buyButton.gameObject.SetActive(false);
		}
	}

	void Update() {
		if (ForSale()) {
			buyButton.interactable = Player.coins >= City.LotPurchasePrice(lot);
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	public void BuyTapped() {
		// Checked again so a stale enabled button cannot buy.
		double price = City.LotPurchasePrice(lot);
		if (!ForSale() || Player.coins < price) {
			return;
		}

		// As City.AUTOTryBuyLot: the lot is owned at level 2 and its first construction starts.
		Player.coins -= price;
		lot.lotLvl++;
		City.instance.totalLotLvls += 1;
		City.instance.DoBuildingUpgrade(true, lot);
		City.CalculateZoneDemands();

		CloseTapped();
		if (Player.tutStep == 0) {
			Player.tutStep++;
			Hud.ShowCurrentTutStep();
		}
		Player.Save();
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons(false);
		Destroy(gameObject);
	}
}
