using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The current mission: its progress, and a Claim button once it is complete.
/// </summary>
public class MissionFocus : MonoBehaviour {

	public TextMeshProUGUI titleText, descText, progText;
	public Button claimButton;

	DSO mission;

	public void SetMission(DSO m) {
		mission = m;
		titleText.text = (string)m["title"];
		descText.text = (string)m["desc"] + "\n<size=-8>Reward: <sprite=2>" + ((int)m["reward"]).ToString("n0");
		Update();
	}

	void Update() {
		double goal = (double)mission["goal"];
		double prog = Math.Min(MissionDefs.curMissionProg, goal);
		progText.text = Hud.PreSufStr(prog) + Hud.NumSuffix(prog) + " / " + Hud.PreSufStr(goal) + Hud.NumSuffix(goal);
		claimButton.interactable = MissionDefs.IsMissionComplete();

		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	public void ClaimTapped() {
		// Checked again so a stale enabled button cannot claim.
		if (!MissionDefs.IsMissionComplete()) {
			return;
		}
		MissionDefs.ClaimMission();
		NBSoundManager.PlaySound("cheer");
		CloseTapped();
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons(false);
		Destroy(gameObject);
	}
}
