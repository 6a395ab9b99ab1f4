/*
 * Builds the boat shop panel. Start swaps the template row for one row per BoatDefs entry and
 * sizes the scroll content, while Update shows the active boat count and their combined earning
 * rate per second.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BoatList : MonoBehaviour {

	public GameObject ContentGO;
	public TextMeshProUGUI TitleText;

	void Start () {


		// Removes the template row first so it isn't counted among the rows; DestroyImmediate
		// takes effect before the layout is sized.
		DestroyImmediate(ContentGO.GetComponentInChildren<BoatListItem>().gameObject);

		var uFab = Resources.Load("Prefabs/BoatListItemFab");

		GameObject newGO = null;
		
		for(int d = 0; d < BoatDefs.infos.Count; d++){
			var item = BoatDefs.infos[d];

			newGO = Instantiate(uFab) as GameObject;
			newGO.GetComponent<BoatListItem>().Populate(item,d);
            newGO.transform.SetParent(ContentGO.transform, false);

		}


		if(newGO != null){
		
			float itemHeight = newGO.GetComponent<LayoutElement>().preferredHeight + ContentGO.GetComponent<VerticalLayoutGroup>().spacing;
            Debug.Log("itemHeight: " + itemHeight);
            RectTransform rt = ContentGO.GetComponent<RectTransform>();


			// Content height is rows × (preferred height + spacing); for example, 5 boats at 100 +
			// 10 gives 550.
			ContentGO.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,itemHeight * (BoatDefs.infos.Count));
			
			var lPos = rt.localPosition;
			// Zeroing y shows the list from the top.
			rt.localPosition = new Vector3(lPos.x,0, lPos.z);
		}

	}
	

	void Update () {
		// The rate scales with boats unlocked, both upgrade multipliers and Time.timeScale, so it
		// doubles under a 2× time scale.
		double earnRate = City.boatsUnlocked * UpgradeDefs.GetVar(UpgradeVar.BoatEarnAmt) * ( 1 + UpgradeDefs.GetVar(UpgradeVar.BoatEarnMult) ) * ( 1 + UpgradeDefs.GetVar(UpgradeVar.VehicleEarnMult) ) * Time.timeScale;
        TitleText.text = "Active Boats: " + City.boatsUnlocked + "\n<size=-10><color=#777777>earning  <sprite=1>" + Hud.PreSufStr(earnRate) + Hud.NumSuffix(earnRate, false) + "/sec";

		if(Input.GetKeyDown(KeyCode.Escape))
			CloseTapped();
	}

    /// <summary>
    /// Hides rather than destroys the panel, so the rows persist for the next opening.
    /// </summary>
    public void CloseTapped() {
        Hud.instance.showingMenu = null;
        Hud.instance.HideButtons(false);
        this.gameObject.SetActive(false);
    }

}
