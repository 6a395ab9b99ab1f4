/*
 * Press handlers for the build button. Pressing stamps Hud's toggle time and triggers one build
 * when the button is interactable, releasing clears the pressed flag, and Update dims the price
 * label.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class BuildButton : MonoBehaviour {

	public Button		btn;
	public TextMeshProUGUI priceLbl;
	
	bool isPressing;

	long lastTriggerTicks;
	
	long curRepeatDelay;
	long startRepeatDelay = 5000000; //half a second in ticks
	long minRepeatDelay = 1000000; //a tenth of a second in ticks

	void Start () {
	}
	
	void Update () {

		// The price shows at half opacity while the button can't be used.
		priceLbl.alpha = btn.IsInteractable() ? 1.0f : 0.5f;
		
	}

	public void OnButtonDown() {
		Debug.Log("BuildButton.OnButtonDown()");

		isPressing = true;
		curRepeatDelay = startRepeatDelay;


		// Stamped even on a disabled press, so Hud sees the touch either way.
		Hud.instance.lastToggleTicks = System.DateTime.Now.Ticks;
		if(btn.IsInteractable()) {
			Hud.instance.BuildButtonTapped();
			lastTriggerTicks = System.DateTime.Now.Ticks;
		}
	}

	public void OnButtonUp() {
		Debug.Log("BuildButton.OnButtonUp()");

		isPressing = false;
	}

}
