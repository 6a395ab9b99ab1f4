/*
 * Renders one car row and handles its purchase. The row's list index is compared with
 * City.carsUnlocked every frame to set fading, button state and the cost label.
 */
using UnityEngine;
using MelvaFen;
using TMPro;
using UnityEngine.UI;


public class CarListItem : MonoBehaviour {

	public TextMeshProUGUI uTitle,uDesc,btnText,btnCost;
	public Image uIcon;
	public Button uBtn;
	public CanvasGroup cGroup;

	DSO def;
	int index; // from the infostore

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		SetOpacity ();
		UpdateVarLbls ();
	}

	public void Populate(DSO uDef, int listIndex) {
		index = listIndex;
		def = uDef;

		uTitle.text = (string)def["name"];
		uDesc.text = def ["desc"] as string;

		uIcon.overrideSprite = Resources.Load<Sprite>("Sprites/"+(string)def["icon"]);


		UpdateVarLbls ();
		SetOpacity ();
	}

	void SetOpacity() {
		// With carsUnlocked = 3, rows 0 to 3 are opaque and only row 3 can be bought. Rows 0 to 2
		// hide their button in UpdateVarLbls, and rows 4 and up are faded.
		if (index <= City.carsUnlocked) {
			cGroup.alpha = 1;
			uBtn.interactable = Player.coins >= City.CarCost (index);
		} else {
			cGroup.alpha = 0.25f;
			uBtn.interactable = false;
		}
	}

	void UpdateVarLbls() {
		if (index<City.carsUnlocked) {
			btnCost.text = string.Empty;
			uBtn.gameObject.SetActive (false);
		} else {
			double costAmt = City.CarCost (index);
			btnCost.text = "<sprite=1>"+Hud.PreSufStr(costAmt) + Hud.NumSuffix (costAmt,false);
		}
	}

	public void HandleUpgradeButton() {
		Debug.Log ("Upgrade Button: " + uTitle.text );


		// Coins are checked again here, since the button state was set on an earlier frame.
		if (Player.coins >= City.CarCost (index) ) {
			Player.coins -= City.CarCost (index);
			City.carsUnlocked++;

			NBSoundManager.PlaySound ("Horn");
			UpdateVarLbls ();
			Player.Save ();

			CarList.carUnlocked = true;
		}

	}
		
}
