// Stand-in for Prime31's P31Prefs: key-value prefs kept like PlayerPrefs, in a plain-text file of
// their own (P31Prefs.txt, one "key=value" a line) in Application.persistentDataPath.
// Written from the game's calls; not the plug-in's code.
using UnityEngine;

public static class P31Prefs {
	const string file = "P31Prefs.txt";

	public static int getInt(string key) { return PlayerPrefs.GetInt(file, key); }
	public static string getString(string key) { return PlayerPrefs.GetString(file, key); }
	public static bool hasKey(string key) { return PlayerPrefs.Read(file).ContainsKey(key); }
	public static void setInt(string key, int value) { PlayerPrefs.Write(file, key, value.ToString()); }
	public static void setString(string key, string value) { PlayerPrefs.Write(file, key, value); }
}
