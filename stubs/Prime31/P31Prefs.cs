// Stand-in for Prime31's P31Prefs: key-value prefs kept like PlayerPrefs, in a plain-text file of
// their own (P31Prefs.txt, one "key=value" a line) in Application.persistentDataPath.
// Written from the game's calls; not the plug-in's code.
using UnityEngine;

public static class P31Prefs {
	const string file = "P31Prefs.txt";

	/// <summary>The key's number; 0 when it was never set.</summary>
	public static int getInt(string key) {
		string v; int i;
		return PlayerPrefs.Read(file).TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
	}
	public static string getString(string key) {
		string v;
		return PlayerPrefs.Read(file).TryGetValue(key, out v) ? v : "";
	}
	public static bool hasKey(string key) { return PlayerPrefs.Read(file).ContainsKey(key); }
	public static void setInt(string key, int value) { PlayerPrefs.Write(file, key, value.ToString()); }
	public static void setString(string key, string value) { PlayerPrefs.Write(file, key, value); }
}
