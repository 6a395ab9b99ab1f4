/*
 * Boost menu offering a rewarded-video double-time boost and two fast-forwards priced in bux.
 * Awake writes the button labels, and Update enables each button from boost state and bux balance.
 * Double time sets Player.boostLeft and closes the menu when the video finishes. Fast-forwards
 * deduct bux, call City.ApplyFastForward and leave the menu open.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BoostMenu : MonoBehaviour {

	public Button doubleTimeButton;
	public Button ff1Button;
	public Button ff2Button;
	public Button dtButton;

	public static int dtDuration = 10;
	int ff1Duration = 10;
	int ff1Cost = 50;

	int ff2Duration = 60;
	int ff2Cost = 250;

	void Awake () {
		// The label shows base minutes plus the EpicDTAmt upgrade, matching what videoFinished
		// grants.
		doubleTimeButton.GetComponentInChildren<TextMeshProUGUI>().text = "Double Time\n<size=-8><color=#666666>" + (dtDuration + UpgradeDefs.GetVar(UpgradeVar.EpicDTAmt)).ToString("n0") + "m playtime duration\n(video ad)";
		ff1Button.GetComponentInChildren<TextMeshProUGUI>().text = "Fast Forward\n<size=-8><color=#666666>" + ff1Duration.ToString("n0") + "m</color>\n<sprite=2> " + ff1Cost.ToString("n0");
		ff2Button.GetComponentInChildren<TextMeshProUGUI>().text = "Fast Forward\n<size=-8><color=#666666>" + ff2Duration.ToString("n0") + "m</color>\n<sprite=2> " + ff2Cost.ToString("n0");

		NBSoundManager.PlaySound("Close");

    }

	void Update () {

		// Double time can't be restarted while any boost time remains.
		doubleTimeButton.interactable = Player.boostLeft <= 0;
		// The cast truncates bux, so 49.9 bux doesn't enable the 50-bux button.
		ff1Button.interactable = (int)Player.bux >= ff1Cost;
		ff2Button.interactable = (int)Player.bux >= ff2Cost;

		if(Input.GetKeyDown(KeyCode.Escape))
			CloseTapped();
	}

	public void DoubleTimeTapped(){
		Debug.Log("DoubleTimeTapped");
		if(NBAdManager.adsDisabled){
			NavController.ShowDialog("Videos Disabled","Video Offers have been disabled in the game's settings.",string.Empty, "Continue", null, null, null);
		}
		else {
        	NBAdManager.PlayAd(videoFinished);
		}
	}

	void videoFinished(){
		// For example, 10 base minutes plus EpicDTAmt 5 sets 900 seconds.
		Player.boostLeft = (dtDuration + UpgradeDefs.GetVar(UpgradeVar.EpicDTAmt)) * 60; //m to s conversion
		CloseTapped();
	}

	public void FF1Tapped(){
		// No balance check here; the button's interactable state from Update is the only gate.
		Player.bux -= ff1Cost;
		DoFF(ff1Duration);
	}

	public void FF2Tapped(){
		Player.bux -= ff2Cost;
		DoFF(ff2Duration);
	}

	void DoFF(int mins){
		NBSoundManager.PlaySound("bank");
		City.instance.ApplyFastForward(mins);
	}

	public void CloseTapped() {
		Debug.Log("CloseTapped()");
		Hud.instance.showingMenu = null;
        Hud.instance.HideButtons(false);
		// The menu is destroyed rather than hidden.
		Destroy(this.gameObject);
	}

}
