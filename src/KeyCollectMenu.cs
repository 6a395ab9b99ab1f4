using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KeyCollectMenu : MonoBehaviour
{
	public TextMeshProUGUI description;
	public TextMeshProUGUI collectBtnLbl;

	// called when the main comp is enabled
	void Start()
	{
		NBSoundManager.PlaySound("Close");
	}

	void Awake() {
		// Placeholders are filled in Awake, before the first frame renders. Both tokens show keys
		// spent.
		string text = description.text;
		text = text.Replace("[kspent]", Player.keysSpent.ToString("n0"));
		text = text.Replace("[TEB]", Player.keysSpent.ToString("n0"));
		description.text = text;
		collectBtnLbl.text = "<sprite=5>+" + City.instance.KeysEarned().ToString("n0");
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	#region Event handlers
	public void CollectTapped()
	{
		// add key
		Player.keys += City.instance.KeysEarned();

		// reset coins
		Player.coins = Player.StartCoins;
		Player.cityLvl = 1;
		Player.earnRate = 0;
		City.totalEarn = 0;

		++Player.completions;

		// reset upgrades
		UpgradeDefs.ClearCounts();

		// advance city
		City.instance.Advance();

		// close me
		CloseTapped();

		// Show shop
		Hud.ShowBuildingShop(true);
		NBSoundManager.PlaySound("cheer");
	}

	public void CloseTapped()
	{
		UnityEngine.Debug.Log("CloseTapped()");

		Hud.instance.showingMenu = null;

		Hud.instance.HideButtons(false);

		Destroy(gameObject);
	}
	#endregion
}
