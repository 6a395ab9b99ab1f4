using UnityEngine;
using TMPro;

/// <summary>
/// Cloud save screen: shows the player ID; answers to registered codes arrive here.
/// </summary>
public class CloudMenu : MonoBehaviour {

	public TextMeshProUGUI idText;

	void Awake() {
		idText.text = "Player ID:\n<b>" + NBSync.playerID;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	// Callback of NBSync.registerCode.
	public static void StaticHandleCodeResponse(bool ok, string message) {
		NavController.ShowDialog(ok ? "Code Registered" : "Code Not Registered", message, string.Empty, "OK");
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons(false);
		Destroy(gameObject);
	}
}
