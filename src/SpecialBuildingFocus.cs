/*
 * Info panel for a special lot. Update reads the lot every frame, so SetLot has to be called
 * first: it stores the lot, shows the bank-only buttons and, for a bank, looks up the building for
 * the next level. Refresh then rewrites the text and button states. For the power plant it shows
 * the level, population limit and earning per lot. For the bank it shows the upgrade price and the
 * investment state, where City.bankEarn equal to double.MinValue means no investment is running.
 * The tap handlers change shared player and city state, and closing destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Info screen for the power plant and the bank; the bank can be upgraded and runs an investment.
/// </summary>
public class SpecialBuildingFocus : MonoBehaviour {

	public TextMeshProUGUI titleText, infoText;
	public Button upgradeButton, investButton, collectButton;

	Lot lot;
	DSO nextInfo;

	public void SetLot(Lot l) {
		lot = l;
		bool bank = l.type == ZoneType.Bank;
		upgradeButton.gameObject.SetActive(bank);
		investButton.gameObject.SetActive(bank);
		collectButton.gameObject.SetActive(bank);
		if (bank) {
			// Looked up in advance; a null result disables the upgrade button and makes
			// UpgradeTapped return early.
			nextInfo = BuildingDefs.randInfo(l.lotSize, l.type, l.lotLvl + 1);
		}
		Refresh();
	}

	void Refresh() {
		titleText.text = (string)lot.buildingInfo["name"];
		if (lot.type != ZoneType.Bank) {
			double earnPerLot = City.PowerEarningPerLot();
			infoText.text = "lvl " + lot.lotLvl + "\nPopulation limit: " + Hud.PreSufStr(City.PowerPopLimit()) + Hud.NumSuffix(City.PowerPopLimit()) + "\nEarning per lot: <sprite=1>" + Hud.PreSufStr(earnPerLot) + Hud.NumSuffix(earnPerLot) + "/sec";
			return;
		}

		double price = City.BankUpgradePrice();
		infoText.text = "lvl " + lot.lotLvl + "\nSaves earnings while away for up to " + City.BankMinCap() + " min";
		upgradeButton.interactable = nextInfo != null && Player.coins >= price;
		upgradeButton.GetComponentInChildren<TextMeshProUGUI>().text = "Upgrade\n<sprite=1>" + Hud.PreSufStr(price) + Hud.NumSuffix(price);

		// MinValue marks no investment running.
		bool investing = City.bankEarn != double.MinValue;
		investButton.gameObject.SetActive(!investing);
		collectButton.gameObject.SetActive(investing);
		if (investing) {
			collectButton.GetComponentInChildren<TextMeshProUGUI>().text = "Collect\n<sprite=1>" + Hud.PreSufStr(City.bankEarn) + Hud.NumSuffix(City.bankEarn);
		} else {
			investButton.GetComponentInChildren<TextMeshProUGUI>().text = "Invest\n<size=-8>" + (City.InvestRate * 100).ToString("n0") + "% of earnings";
		}
	}

	void Update() {
		Refresh();

		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	public void UpgradeTapped() {
		double price = City.BankUpgradePrice();
		if (nextInfo == null || Player.coins < price) {
			return;
		}

		// Replaces the building as City.DoBuildingUpgrade does for the power plant.
		Player.coins -= price;
		// The level rises before the lookup on the last line, so that lookup asks for the level
		// after the new one. The old building is cleared before the new one is set.
		lot.lotLvl++;
		lot.MakeEmpty();
		lot.SetBuilding(nextInfo);
		nextInfo = BuildingDefs.randInfo(lot.lotSize, lot.type, lot.lotLvl + 1);
		NBSoundManager.PlaySound("bank");
		Player.Save();
	}

	public void InvestTapped() {
		if (City.bankEarn == double.MinValue) {
			// Above zero, so City.DoEarnings starts filling it.
			City.bankEarn = double.Epsilon;
			NBSoundManager.PlaySound("bank");
		}
	}

	public void CollectTapped() {
		if (City.bankEarn == double.MinValue) {
			return;
		}

		CloseTapped();
		double amt = City.bankEarn;
		NavController.ShowDialog("Investment Profit", "Your investment earned\n\n<size=+10><sprite=1><b>" + Hud.PreSufStr(amt) + Hud.NumSuffix(amt), "Bank", "Collect", City.instance.HandleInvestmentProfitDialog, amt);
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons(false);
		Destroy(gameObject);
	}
}
