using UnityEngine;
using TMPro;

/// <summary>
/// Shows the tip for Player.tutStep; steps past LastTutStep are the intros of each city.
/// </summary>
public class TutorialFocus : MonoBehaviour {

	public const int LastTutStep = 5;

	public TextMeshProUGUI tutText;

	static string[] steps = {
		"Welcome, Mayor! Tap an empty lot and buy it to start your city.",
		"Construction has started! Then press <b>Build</b>: each press upgrades your oldest building.",
		"Keep building until a lot reaches <b>lvl 5</b>.",
		"Visit <b>City Hall</b> and buy an upgrade.",
		"Visit the <b>Parking</b> lot and buy a car.",
		"Grow your population to reach the next city. Good luck, Mayor!"
	};

	void Awake() {
		int s = Player.tutStep;
		if (s >= 0 && s <= LastTutStep) {
			tutText.text = steps[s];
		} else {
			tutText.text = "Welcome to <b>" + City.cityNames[Player.cityLvl - 1] + "</b>! Grow its population to reach the next city.";
		}
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		// The last tip and the city intros end the tutorial.
		if (Player.tutStep >= LastTutStep) {
			Player.tutStep = -1;
			Player.Save();
		}
		Hud.instance.HideButtons(false);
		Destroy(gameObject);
	}
}
