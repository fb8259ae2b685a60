// Stand-in for NGUI's Localization: the text of a key from the data file that ships with the game
// (Localization.txt beside the program, "key = text" a line). Written from the game's calls; not NGUI's code.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization {
	static Dictionary<string, string> texts;

	/// <summary>The key's text; the key itself when the file has none.</summary>
	public static string Get(string key) {
		if (texts == null) {
			texts = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt"))) {
				int i = line.IndexOf('=');
				if (i > 0) texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
