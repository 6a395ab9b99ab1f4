/*
 * Runs the settings menu panel: each toggle handler flips a static flag or a PlayerPrefs key, then
 * redraws its label, where sprite 3 marks a setting that is off or muted and sprite 4 one that is
 * on. Navigation handlers call CloseTapped first, which clears the HUD's menu reference, restores
 * its buttons and destroys this panel. AdvanceTapped moves the city to the next level, wrapping
 * past the last, and resets coins, earn rate and upgrade counts.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	public TextMeshProUGUI musicLbl;
	public TextMeshProUGUI sfxLbl;
	
	public TextMeshProUGUI videoLbl;
	public TextMeshProUGUI noteLbl;

	public TextMeshProUGUI immersiveLbl;
	public TextMeshProUGUI shadowLbl;
	
	public TextMeshProUGUI verLbl;
	
	public Button socialButton;
	public Image gpgsImage;

	/// <summary>
	/// The social button shows the sprite of the gpgsImage, and the immersive toggle's parent is
	/// made visible.
	/// </summary>
	private void Awake() {
		Debug.Log("Swapping icon: "+gpgsImage.sprite);
		socialButton.image.overrideSprite = gpgsImage.sprite;
		immersiveLbl.gameObject.transform.parent.gameObject.SetActive(true);
		verLbl.text = "ver. "+AppUtil.VersionString();
	}
	
	private void Start() {
		RefreshSFXLbl();
		RefreshMusicLbl();
		RefreshNotesLbl();
		RefreshVideoLbl();
		RefreshImmersiveLbl();
		RefreshShadowsLbl();
	}
	
	private void Update() {
		// Escape is also the Android back button, so it closes the menu.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}
	
	public void HandleResBtn() {
		Debug.Log("RESOLUTION");
		// Forces 720x1280 fullscreen at 30 Hz, then turns the main camera off and on again.
		Screen.SetResolution(720, 1280, true, 30);
		GameObject cam = Camera.main.gameObject;
		cam.SetActive(false);
		cam.SetActive(true);
	}
	
	public void HandleShadowsBtn() {
		bool shadowsDisabled = false;
		// A missing key counts as enabled, so the first press disables shadows.
		if(PlayerPrefs.HasKey("shadowsDisabled")) {
			shadowsDisabled = PlayerPrefs.GetInt("shadowsDisabled") == 1;
		}
		shadowsDisabled = !shadowsDisabled;
		PlayerPrefs.SetInt("shadowsDisabled", shadowsDisabled ? 1 : 0);
		RefreshShadowsLbl();
		// City's static flag is updated to match the saved value.
		City.shadowsDisabled = shadowsDisabled;
	}
	
	public void HandleVideoBtn() {
		NBAdManager.adsDisabled = !NBAdManager.adsDisabled;
		RefreshVideoLbl();
	}
	
	public void HandleNoteBtn() {
		NBNotificationManager.notesDisabled = !NBNotificationManager.notesDisabled;
		RefreshNotesLbl();
	}
	
	public void HandleMusicBtn() {
		NBSoundManager.isMusicMuted = !NBSoundManager.isMusicMuted;
		RefreshMusicLbl();
	}
	
	public void HandleSFXBtn() {
		NBSoundManager.isSFXMuted = !NBSoundManager.isSFXMuted;
		RefreshSFXLbl();
	}
	
	public void HandleImmersiveBtn() {
		bool immersiveDisabled = false;
		if(PlayerPrefs.HasKey("immersiveDisabled")) {
			immersiveDisabled = PlayerPrefs.GetInt("immersiveDisabled") == 1;
		}
		immersiveDisabled = !immersiveDisabled;
		PlayerPrefs.SetInt("immersiveDisabled", immersiveDisabled ? 1 : 0);
		RefreshImmersiveLbl();
		// Immersive mode maps straight to fullscreen.
		Screen.fullScreen = !immersiveDisabled;
	}
	
	private void RefreshMusicLbl() {
		musicLbl.text = " <sprite="+(NBSoundManager.isMusicMuted?"3":"4")+">Music";
	}
	
	private void RefreshSFXLbl() {
		sfxLbl.text = " <sprite="+(NBSoundManager.isSFXMuted?"3":"4")+">SFX";
	}

	private void RefreshVideoLbl() {
		videoLbl.text = " <sprite="+(NBAdManager.adsDisabled?"3":"4")+">Video Offers";
	}

	private void RefreshNotesLbl() {
		noteLbl.text = " <sprite="+(NBNotificationManager.notesDisabled?"3":"4")+">Reminders";
	}

	
	private void RefreshImmersiveLbl() {
		bool isDisabled = false;
		if(PlayerPrefs.HasKey("immersiveDisabled")) {
			isDisabled = PlayerPrefs.GetInt("immersiveDisabled") == 1;
		}
		immersiveLbl.text = " <sprite="+(isDisabled?"3":"4")+">Immersive";
	}
	
	private void RefreshShadowsLbl() {
		bool isDisabled = false;
		if(PlayerPrefs.HasKey("shadowsDisabled")) {
			isDisabled = PlayerPrefs.GetInt("shadowsDisabled") == 1;
		}
		shadowLbl.text = " <sprite="+(isDisabled?"3":"4")+">Shadows";
	}
	
	public void BuildingsTapped() {
		CloseTapped();
		Hud.ShowBuildingShop(true);
	}
	
	public void CloudTapped() {
		// Opens the cloud menu only after NBSync has a player ID; otherwise the menu stays open.
		if(NBSync.playerID != null) {
			CloseTapped();
			Hud.ShowCloudMenu();
		}
	}
	
	public void GamesTapped() {
		// Appends the platform name as a query parameter.
		Application.OpenURL("http://www.gamestudio.example/moregames.php?platform="+Application.platform.ToString());
	}
	
	public void ShopTapped() {
		CloseTapped();
		Hud.ShowIAPShop();
	}

	public void SocialTapped() {
		NBSocial.ShowNativeAchievementsUI ();
	}
	
	public void CloseTapped() {
		Debug.Log("CloseTapped()");
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons(false);
		Destroy(gameObject);
	}
	
	public void AdvanceTapped() {
		int nextLvl = Player.cityLvl + 1;
		// The number of entries in City.popLimits is taken as the highest city level.
		int maxCityLvl = City.popLimits.Length;	// NBO
		
		Player.cityLvl = nextLvl;
		// Example: with 5 limits, advancing from level 5 gives 6, which wraps back to 1.
		if(Player.cityLvl > maxCityLvl) {
			Player.cityLvl = 1;
		}
		
		// Starting coins scale with the new level: level 3 gets three times StartCoins.
		Player.coins = Player.StartCoins*Player.cityLvl;
		Player.earnRate = 0;
		UpgradeDefs.ClearCounts();
		
		City.instance.Advance();
	}
}
