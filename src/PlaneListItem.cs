using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlaneListItem : MonoBehaviour {

	public TextMeshProUGUI uTitle, uDesc, btnCost;
	public Image uIcon;
	public Button uBtn;
	public CanvasGroup cGroup;

	int index;

	void Update() {
		UpdateVarLbls();
	}

	public void Populate(DSO def, int listIndex) {
		index = listIndex;
		uTitle.text = (string)def["name"];
		uDesc.text = (string)def["desc"];
		uIcon.overrideSprite = Resources.Load<Sprite>("Sprites/" + (string)def["icon"]);
		UpdateVarLbls();
	}

	void UpdateVarLbls() {
		// Owned planes hide their button; only the next one can be bought, later ones are dimmed.
		cGroup.alpha = index <= City.planesUnlocked ? 1f : 0.25f;
		uBtn.interactable = index == City.planesUnlocked && Player.coins >= City.PlaneCost(index);
		if (index < City.planesUnlocked) {
			btnCost.text = string.Empty;
			uBtn.gameObject.SetActive(false);
		} else {
			double cost = City.PlaneCost(index);
			btnCost.text = "<sprite=1>" + Hud.PreSufStr(cost) + Hud.NumSuffix(cost, false);
		}
	}

	public void HandleUpgradeButton() {
		// Checked again so a stale enabled button cannot buy.
		if (index == City.planesUnlocked && Player.coins >= City.PlaneCost(index)) {
			Player.coins -= City.PlaneCost(index);
			City.planesUnlocked++;
			NBSoundManager.PlaySound("airport");
			UpdateVarLbls();
			Player.Save();
		}
	}
}
