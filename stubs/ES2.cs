// Stand-in for Easy Save 2 (ES2): Save and Load of one value by a path such as
// "minisoccer.txt?encrypt=true&tag=moedas". Written from the game's calls; not the library's code.
// Each file name is one plain-text file in Application.persistentDataPath with one "tag=value" a
// line, so a save can be written by hand. Parameters other than tag (encrypt, password...) are
// accepted and ignored: nothing is encrypted.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class ES2 {
	/// <summary>Splits "file?a=b&tag=x" into the file name and its tag.</summary>
	static string Tag(string path, out string file) {
		int q = path.IndexOf('?');
		file = q < 0 ? path : path.Substring(0, q);
		string tag = null;
		if (q >= 0)
			foreach (string p in path.Substring(q + 1).Split('&'))
				if (p.StartsWith("tag=")) tag = p.Substring(4);
		return tag;
	}

	public static void Save<T>(T value, string path) {
		string file;
		string tag = Tag(path, out file);
		PlayerPrefs.Write(file, tag, Convert.ToString(value, CultureInfo.InvariantCulture));
	}

	/// <summary>The value saved under the path's tag; a tag never saved throws, as the library does.</summary>
	public static T Load<T>(string path) {
		string file, value;
		string tag = Tag(path, out file);
		if (!PlayerPrefs.Read(file).TryGetValue(tag, out value))
			throw new KeyNotFoundException("ES2: the tag \"" + tag + "\" is not in " + file + " (nothing was saved under it)");
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}
}
