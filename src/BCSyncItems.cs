/*
 * Creates one persistent listener that fetches sync items on start and again whenever the app
 * resumes. Each item from sender "1" of the form "letter:count" becomes a dialog, and its OK
 * callback credits keys, bux or coins and saves the player. Init must run first: it adds the
 * component, whose Start subscribes HandleSyncItems before sending the first request.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class BCSyncItems : MonoBehaviour
{
    public static BCSyncItems instance;
    private static GameObject _gameObject;

    public static void Init()
	{
		// A second Init keeps the first object, so only one listener and one subscription exist.
		if (_gameObject != null)
		{
			//	Quit!
			return;
		}

		_gameObject = new GameObject("BC Sync Items");
		DontDestroyOnLoad(_gameObject);
		instance = _gameObject.AddComponent<BCSyncItems>();
	}
	
	public void Start () {
        NBSyncItems.Init();

		NBSyncItems.SignalSyncItemsRecieved += HandleSyncItems;

		NBSyncItems.getSyncItems ();
	}

    void OnApplicationPause(bool paused)
	{
		NBUtils.Log("Paused: " + paused);
		
		if (!paused)
			NBSyncItems.getSyncItems();
	}

	public void HandleSyncItems(List<NBSyncItem> items){

		for (int i = 0; i < items.Count; ++i) {

			NBSyncItem item = items[i];

			// For "k:3", split[0] is "k" and split[1] is "3"; items without a colon are skipped.
			string[] split = item.itemStr.Split(':');

			if(split.Length > 1){

				if (item.itemFrom == "1"){

					// int.Parse throws on a count that isn't an integer, which stops processing of
					// the remaining items.
					int count = int.Parse(split[1]);
					string str = "VelreBex sent you " + count.ToString("n0") + " ";

					//Handle Keys
					if (split[0] == "k"){

						// Only a count of exactly 1 takes the singular; 0 reads "Keys".
						if(count == 1) str += "Key";
						else str += "Keys";

						// The count travels as the dialog's data and comes back to keysDlg, which
						// casts it to int.
						NavController.ShowDialog(string.Empty, str, string.Empty, "OK",keysDlg,count,null);    

					}
						//Handle Bux
					if (split[0] == "b"){
						str += "Bux";

						NavController.ShowDialog(string.Empty, str, string.Empty, "OK",buxDlg,count,null);    
					}
						//Handle Coins
					if (split[0] == "c"){
						if(count == 1) str += "Coin";
						else str += "Coins";

						NavController.ShowDialog(string.Empty, str, string.Empty, "OK",coinsDlg,count,null);    
					}
				}
			}
		}

	}

	public void keysDlg(int btnIdx, DlgStub dlg)
	{
		// The button index is not consulted, so any press credits the amount stored when the
		// dialog was shown.
		int val =  (int)dlg.data;
		Player.keys = Player.keys + val;
		Player.Save();
	}

	public void buxDlg(int btnIdx, DlgStub dlg)
	{
		int val =  (int)dlg.data;
		Player.bux = Player.bux + val;
		Player.Save();
	}

	public void coinsDlg(int btnIdx, DlgStub dlg)
	{
		int val =  (int)dlg.data;
		Player.coins = Player.coins + val;
		Player.Save();
	}
}
