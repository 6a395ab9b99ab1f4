/*
 * Runs the photo-mode overlay. ShowBokeh toggles it, letterboxes portrait screens to a square view
 * and remembers the camera pose that HandleDoneButton restores. The shutter hides the controls and
 * shows the watermark while TouchCamera captures, and onScreenTaken restores them.
 * onScreenComplete flashes the screen and keeps the texture, which Update shares once the flash
 * has faded; in the editor the image is written as a PNG instead. instance is set in Awake, so
 * ShowBokeh works only after this component has awoken.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using TMPro;

public class BokehCanvas : MonoBehaviour {

	public static BokehCanvas instance;
	
	public GameObject doneGO;
	public GameObject shutterGO;
	public GameObject watermarkGO;
	public GameObject rotateGO;
	
	public Image shutterFlash;
	public RectTransform topBarRT;
	public RectTransform botBarRT;

	Texture2D pendingScreenshot;

	Vector3 origCamPos;
	Quaternion origCamRot;

	void Awake() {
		instance = this;

		// Starts hidden; this must follow the instance assignment because ShowBokeh reads
		// instance.
		ShowBokeh(false);
	}
	
	public static void ShowBokeh(bool vis){
		instance.gameObject.SetActive(vis);

		if(vis) {

			//Landscape, always fit to screen full height with no bars for effect
			if(Screen.width > Screen.height){
				instance.topBarRT.gameObject.SetActive(false);
				instance.botBarRT.gameObject.SetActive(false);
			}
			else {
				
				float wPer = (float)Screen.width / (float)Screen.height;
				
				Debug.Log("Screen.width: " + Screen.width);
				
				Debug.Log("sizeDelta.x: " + instance.GetComponent<RectTransform>().sizeDelta.x);
				Debug.Log("sizeDelta.y: " + instance.GetComponent<RectTransform>().sizeDelta.y);
				
				Debug.Log("wPer: " + wPer);
				Debug.Log("wPer in pixels: " + wPer * Screen.height);
				
				// The bars make the gap between them as tall as the screen is wide; for example,
				// 1080×1920 gives wPer 0.5625 and bars of 0.21875 of the height at top and bottom.
				float barHeight = (1f - wPer) / 2f;
				
				Debug.Log("barHeight %: " + barHeight);
				
				instance.botBarRT.anchorMax = new Vector2(1.0f,barHeight);
				
				instance.topBarRT.anchorMin = new Vector2(0.0f,1f - barHeight);
				
				RectTransform wmRT = instance.watermarkGO.GetComponent<RectTransform>();
				
				//need to convert height into %
				float hPer = barHeight / 3;
				
				
				//need to convert width to height
				float ratio = (hPer * Screen.height) / Screen.width;
				
				// The watermark is a third of a bar tall and sits on the bottom bar's top edge at
				// the right; ratio makes its pixel width equal its pixel height, so hPer 0.0729
				// gives ratio 0.1296 on 1080×1920.
				wmRT.anchorMin = new Vector2(1.0f - ratio, barHeight);
				wmRT.anchorMax = new Vector2(1.0f, barHeight + hPer);


			}
			// Saved on every show so Done can undo any rotation and panning made in photo mode.
			instance.origCamPos = Camera.main.transform.position;
            instance.origCamRot = Camera.main.transform.rotation;

            instance.rotateGO.GetComponentInChildren<TextMeshProUGUI>().text = Mathf.RoundToInt(Camera.main.transform.eulerAngles.x).ToString();

            instance.shutterFlash.color = new Color(1.0f,1.0f,1.0f, 0.0f);

		}

		if(City.instance != null && City.instance.lots != null){
			for (int l = 0; l < City.instance.lots.Length; l++) {
				// Hides the mesh of empty lots while the overlay is up and shows it again on hide.
				if (City.instance.lots [l].IsEmpty())
					City.instance.lots [l].gameObject.GetComponentInChildren<MeshRenderer> ().enabled = !vis;
			}
		}
	}

	void Start() {
	
	}

	void Update () {
		
		if(shutterFlash.gameObject.activeInHierarchy){
			float a = shutterFlash.color.a;
			
			// Fades by 1/30 per frame, so a full flash lasts about 30 frames.
			a -= 0.033333333f;
			
			if(a < 0f){
				shutterFlash.gameObject.SetActive(false);

				if(pendingScreenshot != null){
					// Sharing waits for the flash to end; in the editor pendingScreenshot stays
					// null, so nothing is shared.
					NBShareManager.Share("Bit City is beautiful!",pendingScreenshot);
					pendingScreenshot = null;
				}
			}
			
			shutterFlash.color = new Color(1.0f,1.0f,1.0f, a);
		}

		if(Input.GetKeyDown(KeyCode.Escape)) {
			HandleDoneButton();
			// The canvas is hidden now, with its rotate text.
			return;
		}

        rotateGO.GetComponentInChildren<TextMeshProUGUI>().text = Mathf.RoundToInt(Camera.main.transform.eulerAngles.x).ToString();
    }
	
	public void HandleDoneButton(){
		Debug.Log("Done pressed!");
		// Toggles bokeh off through City, then restores the camera saved in ShowBokeh.
		City.instance.ToggleBokeh();
        Camera.main.transform.position = origCamPos;
        Camera.main.transform.rotation = origCamRot;
    }

    public void HandleShutterButton() {
        Debug.Log("Shutter pressed!");
        doneGO.SetActive(false);
        shutterGO.SetActive(false);
        shutterFlash.gameObject.SetActive(false);
        rotateGO.SetActive(false);
        watermarkGO.SetActive(true);

        // Drops any texture not yet shared, so only the new capture is shared.
        pendingScreenshot = null;

        TouchCamera.StartScreenshot(onScreenTaken, onScreenComplete, true);
	}

    public void HandleRotateButton() {
        // The centre is read before the tilt changes and recentred after, which keeps the view on
        // the same ground point.
        Vector3 center = TouchCamera.LookingAtXZ();

        Quaternion rot = Camera.main.transform.rotation;
        Quaternion newRot = new Quaternion();
        
        // Tilt steps down 5° per tap and wraps: 45, 40, … 20, 15, then back to 45; yaw is reset to
        // 45° each time.
        if (rot.eulerAngles.x <= 15.0f) {

            newRot.eulerAngles = new Vector3(45f, 45, 0);
        }
        else {
            newRot.eulerAngles = new Vector3(rot.eulerAngles.x - 5f, 45, 0);
        }
        Camera.main.transform.rotation = newRot;
        rotateGO.GetComponentInChildren<TextMeshProUGUI>().text = Mathf.RoundToInt(Camera.main.transform.eulerAngles.x).ToString();
        TouchCamera.CenterOn(center);
    }

    private void onScreenTaken() {
        doneGO.SetActive(true);
        shutterGO.SetActive(true);
        shutterFlash.gameObject.SetActive(true);
        watermarkGO.SetActive(false);
        rotateGO.SetActive(true);
    }

    private void onScreenComplete(Texture2D tex) {

        //Play Shutter sound and flash screen
        instance.shutterFlash.color = new Color(1.0f,1.0f,1.0f,1.0f);
        NBSoundManager.PlaySound("shutter");

        Debug.Log("onScreenComplete: " + tex.width + "," + tex.height);

        if(Application.isEditor){
            //save to picture folder
            var bytes = tex.EncodeToPNG();

            var screenDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
            // Slashes and colons become dashes so the date and time form a usable filename.
            var timestamp = System.DateTime.Now.ToShortDateString().Replace('/','-') + "_" + System.DateTime.Now.ToLongTimeString().Replace(':','-');

            var screenPath = Path.Combine(screenDir,"BitCity_" + timestamp + ".png");

            Debug.Log("screenPath: " + screenPath);

            var file = File.Open(screenPath, FileMode.Create);
            var binary = new BinaryWriter(file);
            binary.Write(bytes);
            file.Close();
            // Returning here skips pendingScreenshot, so editor captures are saved but not shared.
            return;
        }

        pendingScreenshot = tex;
    }
}
