/*
 * Shows one purchasable row per car definition, updates a header with active cars and earnings,
 * and advances the tutorial on close. Start removes the template row and adds one row per entry
 * before sizing the content area.
 */
using System;
using UnityEngine;
using MelvaFen;
using TMPro;
using UnityEngine.UI;

public class CarList : MonoBehaviour {

	public GameObject ContentGO;
	public TextMeshProUGUI TitleText;

	public static bool carUnlocked = false;

	// Use this for initialization
	void Start () {
		carUnlocked = false;
		// The template row is destroyed immediately so it is not part of the layout.
		GameObject.DestroyImmediate(ContentGO.GetComponentInChildren<CarListItem>().gameObject);
		UnityEngine.Object fab = Resources.Load("Prefabs/CarListItemFab");
		GameObject li = null;

		for (int i = 0; i < CarDefs.infos.Count; i++) {
			DSO uDef = CarDefs.infos [i];
			li = Instantiate (fab) as GameObject;
			li.GetComponent<CarListItem> ().Populate (uDef, i);
			li.transform.SetParent (ContentGO.transform, false);
		}

		if (li != null) {
			float itemHeight = li.GetComponent<LayoutElement> ().preferredHeight;
			itemHeight += ContentGO.GetComponent<VerticalLayoutGroup> ().spacing;
			Debug.Log ("itemHeight: " + itemHeight);

			// The content height is the item count times (row height + spacing), minus one
			// spacing. Twenty-one rows of 100 with spacing 10 give 2300.
			ContentGO.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemHeight*CarDefs.infos.Count - ContentGO.GetComponent<VerticalLayoutGroup> ().spacing);
		}
	}

	// Update is called once per frame
	void Update () {

		// Earnings scale with Time.timeScale.
		double totalEarn = City.carsUnlocked * UpgradeDefs.GetVar (UpgradeVar.CarEarnAmt) * (1+UpgradeDefs.GetVar (UpgradeVar.CarEarnMult)) * (1 + UpgradeDefs.GetVar (UpgradeVar.VehicleEarnMult)) * Time.timeScale;
		TitleText.text = "Active Cars: " + City.instance.roadCars.Count + "\n<size=-10><color=#777777>earning  <sprite=1>"+Hud.PreSufStr(totalEarn) + Hud.NumSuffix(totalEarn,false)+"/sec";

		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped ();
		}
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons (false);
		gameObject.SetActive (false);

		// Tutorial step 4 advances only if a car was bought after Start reset the flag.
		if ((Player.tutStep == 4)&&(carUnlocked)) {
			Player.tutStep++;
			Hud.ShowCurrentTutStep ();
		}


	}


}
