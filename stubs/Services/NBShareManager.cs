// Stands in for the device share sheet: the picture is written to persistentDataPath/shared.
using System;
using System.IO;
using UnityEngine;

public static class NBShareManager {
	public static string lastSharedPath;

	public static void Share(string text, Texture2D tex) {
		string dir = Path.Combine(Application.persistentDataPath, "shared");
		Directory.CreateDirectory(dir);
		lastSharedPath = Path.Combine(dir, "shot-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".png");
		File.WriteAllBytes(lastSharedPath, tex.EncodeToPNG());
		Debug.Log("Share: \"" + text + "\" " + lastSharedPath);
	}
}
