using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// City Hall upgrades (tiers 1 to the city level) or epic upgrades (tier 0, paid in bux). Cached by
/// the Hud, so closing only hides it.
/// </summary>
public class UpgradeList : MonoBehaviour {

	public GameObject ContentGO;
	public TextMeshProUGUI TitleText;

	public static bool upgradeMade = false;

	public void Populate(bool epic) {
		// Removes the template row before adding the real ones.
		DestroyImmediate(ContentGO.GetComponentInChildren<UpgradeListItem>().gameObject);
		TitleText.text = epic ? "Epic Upgrades" : "City Hall Upgrades";

		Object uFab = Resources.Load("Prefabs/UpgradeListItemFab");
		GameObject newGO = null;
		int n = 0;
		foreach (DSO item in UpgradeDefs.items) {
			// Skips the empty separators and the other list's tiers.
			if (!item.ContainsKey("t")) {
				continue;
			}
			int t = (int)item["t"];
			if (epic ? t != 0 : (t < 1 || t > Player.cityLvl)) {
				continue;
			}
			newGO = Instantiate(uFab) as GameObject;
			newGO.GetComponent<UpgradeListItem>().Populate(item);
			newGO.transform.SetParent(ContentGO.transform, false);
			n++;
		}
		FitContent(ContentGO, newGO, n);
	}

	// Sizes the scroll content to n rows as tall as row, and scrolls to the top.
	public static void FitContent(GameObject content, GameObject row, int n) {
		if (row == null) {
			return;
		}
		float itemHeight = row.GetComponent<LayoutElement>().preferredHeight + content.GetComponent<VerticalLayoutGroup>().spacing;
		RectTransform rt = content.GetComponent<RectTransform>();
		rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemHeight * n);
		rt.localPosition = new Vector3(rt.localPosition.x, 0, rt.localPosition.z);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseTapped();
		}
	}

	public void EpicTabTapped() {
		Hud.ShowEpicUpgradeList();
	}

	public void NormalTabTapped() {
		Hud.ShowUpgradeList(true);
	}

	public void CloseTapped() {
		Hud.instance.showingMenu = null;
		Hud.instance.HideButtons(false);
		gameObject.SetActive(false);

		// Tutorial step 3 ends once an upgrade was bought while the list was open.
		if (Player.tutStep == 3 && upgradeMade) {
			Player.tutStep++;
			Hud.ShowCurrentTutStep();
		}
	}
}
