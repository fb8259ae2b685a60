// The host's commands: what the player's taps, keys and drags, the physics engine's trigger and
// collision calls, the inspector and the application's pause and quit calls do. Each command
// returns what it printed, with the Debug lines (the stand-ins log through Debug) written meanwhile.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Lines printed since the last Flush, in order; the game's Debug output joins it through
	/// Print.
	/// </summary>
	static readonly StringBuilder saida = new StringBuilder();
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Length of one frame in seconds, used for every Engine.Frame call.
	/// </summary>
	const float passo = 0.02f;

	static void Print(string line) { saida.Append(line).Append('\n'); }

	static string Flush() { string s = saida.ToString(); saida.Clear(); return s; }

	/// <summary>A new run of the game: clears the engine and opens the scene (one frame runs, so Start has run).</summary>
	public static string Start(string scene) {
		Engine.Reset();
		saida.Clear();
		// Both hooks are set before the load, so lines logged while the scene is built and during
		// its first frame are captured.
		Debug.output = Print;
		Application.sceneBuilder = Cenas.Monta;
		Engine.LoadLevelNow(scene);
		Engine.Frame(passo);
		return Flush();
	}

	/// <summary>Runs one command line and returns what it printed.</summary>
	public static string Run(string line) {
		// A name with a space is typed with '_' (see Objeto); only set and tap rejoin the trailing
		// words, with single spaces.
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return "";
		// Any exception, such as a missing argument or a number that does not parse, becomes one
		// line "command: message", placed after what was printed before it.
		try { Comando(a); }
		catch (Exception e) { Print(a[0] + ": " + e.Message); }
		return Flush();
	}

	static void Comando(string[] a) {
		switch (a[0]) {
			case "load":
				Engine.LoadLevelNow(a[1]);
				Engine.Frame(passo);
				break;
			case "tap": Tap(a); break;
			case "set": Set(Objeto(a[1]), a[2], string.Join(" ", a.Skip(3))); break;
			case "tick": {
				// Seconds round to whole frames, ties to even: "tick 1" runs 50 frames, while
				// "tick 0.01" is exactly half a frame and runs none.
				int frames = Mathf.RoundToInt(Num(a[1]) / passo);
				for (int i = 0; i < frames; i++) Engine.Frame(passo);
				Print("tick " + a[1] + " s (" + frames + " frames), time " + Time.time.ToString("0.00", inv));
				break;
			}
			case "key":
				// The key name matches KeyCode ignoring case, and only a release is fed; one frame
				// then runs so scripts reading input see it.
				Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
				Print("key " + a[1] + " released");
				Engine.Frame(passo);
				break;
			case "drag":
				Input.Drag(Num(a[1]));
				Print("drag " + a[1]);
				Engine.Frame(passo);
				break;
			case "enter": {
				GameObject o = Objeto(a[1]), outro = Objeto(a[2]);
				Print("enter " + o.name + " <- " + outro.name);
				// The message goes straight to o's scripts with the other object's Collider, null
				// if it has none; no frame runs, so effects on later frames need a tick.
				o.SendMessage("OnTriggerEnter", outro.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
				break;
			}
			case "hit": {
				GameObject o = Objeto(a[1]), outro = Objeto(a[2]);
				Print("hit " + o.name + " <- " + outro.name + " at " + a[3]);
				o.SendMessage("OnCollisionEnter", new Collision(outro, new Vector3(0, 0, Num(a[3]))), SendMessageOptions.DontRequireReceiver);
				break;
			}
			case "pause": Print("application paused"); Engine.SendToAll("OnApplicationPause", true); break;
			case "resume": Print("application resumed"); Engine.SendToAll("OnApplicationPause", false); break;
			case "quit": Print("application quit"); Engine.SendToAll("OnApplicationQuit", null); break;
			case "show": Show(Objeto(a[1])); break;
			case "save": Save(); break;
			default: Print("unknown command: " + a[0]); break;
		}
	}

	static float Num(string s) { return float.Parse(s, inv); }

	/// <summary>The object with that name: an active one first, else an inactive one.</summary>
	static GameObject Objeto(string nome) {
		// '_' stands for a space and '/' parts a parent from its children: "Menu/Play_Button"
		// looks for "Play Button" under objects named "Menu".
		string[] caminho = nome.Replace('_', ' ').Split('/');
		GameObject[] todos = Engine.Objects().Where(g => g.name == caminho[0]).ToArray();
		if (caminho.Length > 1)
			todos = todos.Select(g => caminho.Skip(1).Aggregate(g.transform, (t, n) => t == null ? null : t.Find(n))).Where(t => t != null).Select(t => t.gameObject).ToArray();
		// An active match wins; an inactive one is still returned, so set and show reach hidden
		// objects, while tap reports it as inactive.
		GameObject o = todos.FirstOrDefault(g => g.activeInHierarchy) ?? todos.FirstOrDefault();
		if (o == null) throw new ArgumentException("no object named " + nome);
		return o;
	}

	static void Tap(string[] a) {
		GameObject o = Objeto(a[1]);
		Collider c = o.GetComponent<Collider>();
		// An object with no Collider can still be tapped; only inactivity or a disabled collider
		// stops it.
		if (!o.activeInHierarchy || (c != null && !c.enabled)) {
			Print("tap " + o.name + " " + a[2] + ": not taken (" + (o.activeInHierarchy ? "collider disabled" : "inactive") + ")");
			return;
		}
		object arg = null;
		if (a.Length > 3) {
			string s = string.Join(" ", a.Skip(3));
			int i; float f;
			// The tail is tried as an int, then a float, then kept as text: "3" gives 3, "2.5"
			// gives 2.5f, "red" stays a string.
			if (int.TryParse(s, NumberStyles.Integer, inv, out i)) arg = i;
			else if (float.TryParse(s, NumberStyles.Float, inv, out f)) arg = f;
			else arg = s;
		}
		Print("tap " + o.name + " " + a[2] + (arg != null ? " " + arg : ""));
		// Like a button's click, it calls the method on the object's scripts in use (enabled ones).
		bool recebeu = false;
		// Every enabled script with the method is called, not just the first; disabled ones are
		// skipped, unlike SendMessage.
		foreach (MonoBehaviour mb in o.GetComponents<MonoBehaviour>()) if (mb.enabled) recebeu |= mb.CallMessage(a[2], arg);
		if (!recebeu) Print("(no enabled script of " + o.name + " has " + a[2] + ")");
	}

	static void Set(GameObject o, string campo, string valor) {
		if (!Atribui(o, campo, valor)) Print("set: " + o.name + " has no public " + campo);
	}

	/// <summary>What the inspector does: sets the first public field or property of that name on the object's components.</summary>
	internal static bool Atribui(GameObject o, string campo, string valor) {
		// Components are tried in order, Transform first; only the first with a public instance
		// field, or else a writable property, of that name is set.
		foreach (Component c in o.GetComponents<Component>()) {
			FieldInfo f = c.GetType().GetField(campo, BindingFlags.Public | BindingFlags.Instance);
			PropertyInfo p = f == null ? c.GetType().GetProperty(campo, BindingFlags.Public | BindingFlags.Instance) : null;
			if (f == null && (p == null || !p.CanWrite)) continue;
			object v = Valor(f != null ? f.FieldType : p.PropertyType, valor);
			if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
			if (!Engine.loading) Print("set " + o.name + "." + c.GetType().Name + "." + campo + " = " + Texto(v));
			return true;
		}
		return false;
	}

	static object Valor(Type t, string s) {
		if (t == typeof(string)) return s;
		// Only "1" or "true" in any case give true; other text, such as "yes", gives false without
		// an error.
		if (t == typeof(bool)) return s == "1" || s.ToLowerInvariant() == "true";
		if (t.IsEnum) return Enum.Parse(t, s, true);
		// A vector is three numbers joined by commas with no spaces, such as "0,1.5,-2"; fewer
		// parts throw, and Run prints the error.
		if (t == typeof(Vector3)) { float[] v = s.Split(',').Select(Num).ToArray(); return new Vector3(v[0], v[1], v[2]); }
		if (typeof(UnityEngine.Object).IsAssignableFrom(t)) {
			GameObject g = Objeto(s);
			return t == typeof(GameObject) ? (object)g : g.GetComponent(t);
		}
		// Other types go through Convert.ChangeType with invariant culture, so "3" works for an
		// int field but "3.5" throws.
		return Convert.ChangeType(s, t, inv);
	}

	/// <summary>Active state, position and scale, then one line per component with its public values of simple types.</summary>
	static void Show(GameObject o) {
		Transform t = o.transform;
		Print(o.name + ": active " + o.activeInHierarchy + (o.tag != "Untagged" ? ", tag " + o.tag : "") + ", position " + Texto(t.position)
			+ ", scale " + Texto(t.localScale) + ", rotation " + Texto(t.eulerAngles) + (t.parent != null ? ", parent " + t.parent.name : ""));
		foreach (Component c in o.GetComponents<Component>()) {
			if (c is Transform) continue;
			StringBuilder linha = new StringBuilder("  " + c.GetType().Name + ":");
			foreach (string v in Valores(c)) linha.Append(' ').Append(v);
			Print(linha.ToString());
		}
	}

	static IEnumerable<string> Valores(Component c) {
		BindingFlags bf = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		List<string> lista = new List<string>();
		if (c is Behaviour b) lista.Add("enabled=" + b.enabled);
		if (c is Renderer r) lista.Add("texture=" + Texto(r.material.mainTexture));
		// Walks from the component's own type up, stopping before MonoBehaviour, Behaviour or
		// Component; DeclaredOnly lists each member once, the subclass's first.
		for (Type tipo = c.GetType(); tipo != typeof(MonoBehaviour) && tipo != typeof(Behaviour) && tipo != typeof(Component); tipo = tipo.BaseType) {
			foreach (FieldInfo f in tipo.GetFields(bf))
				if (Simples(f.FieldType)) lista.Add(f.Name + "=" + Texto(f.GetValue(c)));
			foreach (PropertyInfo p in tipo.GetProperties(bf)) {
				if (!p.CanRead || p.GetIndexParameters().Length > 0 || !Simples(p.PropertyType)) continue;
				object v;
				try { v = p.GetValue(c); } catch { continue; }
				lista.Add(p.Name + "=" + Texto(v));
			}
		}
		return lista;
	}

	static bool Simples(Type t) {
		return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Rect) || t == typeof(Texture);
	}

	static string Texto(object v) {
		switch (v) {
			case null: return "null";
			case string s: return "\"" + s + "\"";
			// Floats show up to three decimals without trailing zeros: 1.23456 gives "1.235", 2f
			// gives "2".
			case float f: return f.ToString("0.###", inv);
			case Vector3 p: return "(" + Texto(p.x) + "," + Texto(p.y) + "," + Texto(p.z) + ")";
			case Color c: return "rgba(" + Texto(c.r) + "," + Texto(c.g) + "," + Texto(c.b) + "," + Texto(c.a) + ")";
			case UnityEngine.Object u: return u ? u.name : "null";
			default: return Convert.ToString(v, inv);
		}
	}

	/// <summary>Every save file in the data folder: PlayerPrefs, P31Prefs and Easy Save's files.</summary>
	static void Save() {
		// Ordinal order keeps the listing independent of culture; paths containing ".png" are
		// skipped.
		foreach (string f in Directory.GetFiles(Application.persistentDataPath).OrderBy(x => x, StringComparer.Ordinal)) {
			if (f.Contains(".png")) continue;
			Print("== " + Path.GetFileName(f));
			foreach (string l in File.ReadAllLines(f)) Print("  " + l);
		}
	}
}
