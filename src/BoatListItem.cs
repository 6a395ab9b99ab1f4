/*
 * One shop row bound to a BoatDefs entry and its list index. Comparing that index with
 * City.boatsUnlocked decides whether the row is owned, next to buy or locked, and Update refreshes
 * opacity, button state and price every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BoatListItem : MonoBehaviour {

	public TextMeshProUGUI uTitle;
	public TextMeshProUGUI uDesc;

	public TextMeshProUGUI btnText;
	public TextMeshProUGUI btnCost;
	public Image uIcon;
	public Button uBtn;
    public CanvasGroup cGroup;

	DSO def;
	
	int index;

	void Start () {

	}

	void Update () {
		SetOpacity();
		UpdateVarLbls();
	}
    
	public void Populate(DSO uDef, int listIndex){
        index = listIndex;
		def  = uDef;

        uTitle.text = (string)def["name"];
		uDesc.text = def["desc"] as string;
		
		Debug.Log("Setting sprite for: " + uIcon.name);
		string sprPath = "Sprites/" + (string)def["icon"];
		Debug.Log("sprPath: " + sprPath);
		var newSpr = Resources.Load<Sprite>(sprPath);
		Debug.Log("newSpr: " + newSpr);
		uIcon.overrideSprite = newSpr;
		
		UpdateVarLbls();
		SetOpacity();
	}

	void SetOpacity(){
        // With boatsUnlocked 2, rows 0 to 2 are opaque and row 2 becomes buyable once coins reach
        // its cost; rows 3 and 4 are dimmed and disabled.
        if(index <= City.boatsUnlocked) {
            cGroup.alpha = 1.0f;
			uBtn.interactable = Player.coins >= City.BoatCost(index);
        }
        else {
            cGroup.alpha = 0.25f;
			uBtn.interactable = false;
        }
	}

	void UpdateVarLbls(){
		
		// Owned rows lose their price label and buy button.
		if(index < City.boatsUnlocked){
			btnCost.text = string.Empty;
			uBtn.gameObject.SetActive(false);
		}
		else {
			double cost = City.BoatCost(index);
			btnCost.text = "<sprite=1>" + Hud.PreSufStr(cost) + Hud.NumSuffix(cost, false);
		}

	}

	public void HandleUpgradeButton(){
        Debug.Log("Upgrade Button: " + uTitle.text);
        // Rechecks the balance at tap time, since interactability is only refreshed in Update.
        if(Player.coins >= City.BoatCost(index)){
            Player.coins -= City.BoatCost(index);

            // Raising the count makes the next row buyable on the following Update.
            City.boatsUnlocked++;

            NBSoundManager.PlaySound("ship");

            UpdateVarLbls();
            
			Player.Save();
        }
		
	}
}
