// Stands in for the maker's gift server: gifts wait in persistentDataPath/server/gifts.json
// until getSyncItems delivers them.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class NBSyncItem {
	public string itemStr, itemFrom;
}

public static class NBSyncItems {
	public static event Action<List<NBSyncItem>> SignalSyncItemsRecieved;

	static string GiftsPath() {
		return NBSync.ServerPath("gifts.json");
	}

	// A fresh session: listeners of an earlier one are dropped.
	public static void Init() {
		SignalSyncItemsRecieved = null;
		Debug.Log("NBSyncItems: ready");
	}

	// Server side: queues an item such as "k:3" from a sender.
	public static void Send(string itemStr, string itemFrom) {
		List<NBSyncItem> q = Read();
		q.Add(new NBSyncItem { itemStr = itemStr, itemFrom = itemFrom });
		File.WriteAllText(GiftsPath(), JsonConvert.SerializeObject(q));
		Debug.Log("NBSyncItems: queued " + itemStr + " from " + itemFrom);
	}

	// Delivers and removes everything queued.
	public static void getSyncItems() {
		List<NBSyncItem> q = Read();
		File.Delete(GiftsPath());
		Debug.Log("NBSyncItems: delivered " + q.Count);
		if (q.Count > 0 && SignalSyncItemsRecieved != null) {
			SignalSyncItemsRecieved(q);
		}
	}

	static List<NBSyncItem> Read() {
		return File.Exists(GiftsPath()) ? JsonConvert.DeserializeObject<List<NBSyncItem>>(File.ReadAllText(GiftsPath())) : new List<NBSyncItem>();
	}
}
