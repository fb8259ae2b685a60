// Stand-in for iTween, the tweening plug-in. Each call starts a real tween that the engine's frame
// loop runs (through Engine.tweenHooks): over "time" (1 s when absent) after "delay", in scaled time
// or in real time with "ignoretimescale", ending exactly on the target value ("looptype" "pingpong"
// goes back and forth until replaced), then "oncomplete" is sent to "oncompletetarget" (else the
// tweened object). Easing is linear (the curves only shape the frames between). A new tween of the
// same kind on an object replaces the older one. The camera fade is a plain object whose colour alpha
// and depth are kept (nothing is drawn). Written from the game's calls; not the plug-in's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween {
	class Tween {
		public GameObject target;
		public string kind;
		public Hashtable args;
		public float time, delay, elapsed;
		public bool realTime, pingpong;
		public int frame;
		public Func<Action<float>> begin;
		public Action<float> apply;
	}

	static readonly List<Tween> tweens = new List<Tween>();
	static readonly System.Random shake = new System.Random();
	static GameObject cameraFade;

	/// <summary>The arguments as name, value pairs.</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float Number(Hashtable args, string key, float otherwise) {
		return args.Contains(key) ? Convert.ToSingle(args[key], CultureInfo.InvariantCulture) : otherwise;
	}
	static bool Flag(Hashtable args, string key) { return args.Contains(key) && (bool)args[key]; }
	internal static float Lerp(float a, float b, float t) { return t >= 1 ? b : a + (b - a) * t; }
	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return t >= 1 ? b : a + (b - a) * t; }

	/// <summary>Starts a tween; begin runs when the delay is over, reads the start values and
	/// gives what applies the progress (0 to 1).</summary>
	internal static void Add(GameObject target, string kind, Hashtable args, Func<Action<float>> begin) {
		// The same tween asked again (each frame, from an Update) goes on instead of starting over.
		Tween same = tweens.Find(t => ReferenceEquals(t.target, target) && t.kind == kind);
		if (same != null && same.args.Count == args.Count && args.Keys.Cast<object>().All(k => same.args.Contains(k) && Equals(same.args[k], args[k]))) return;
		tweens.RemoveAll(t => ReferenceEquals(t.target, target) && t.kind == kind);
		tweens.Add(new Tween {
			target = target, kind = kind, args = args, begin = begin, frame = Time.frameCount,
			time = Number(args, "time", 1), delay = Number(args, "delay", 0),
			realTime = Flag(args, "ignoretimescale"), pingpong = args["looptype"] as string == "pingpong"
		});
		Engine.tweenHooks -= Step;
		Engine.tweenHooks += Step;
	}

	static void Step(float dt) {
		foreach (Tween tw in tweens.ToArray()) {
			if (!tweens.Contains(tw)) continue;
			if (tw.target == null) { tweens.Remove(tw); continue; }
			if (!tw.target.activeInHierarchy || tw.frame == Time.frameCount) continue;
			tw.elapsed += tw.realTime ? dt : Time.deltaTime;
			if (tw.elapsed < tw.delay) continue;
			float t = tw.time > 0 ? (tw.elapsed - tw.delay) / tw.time : 1;
			try {
				if (tw.apply == null) tw.apply = tw.begin();
				if (tw.pingpong) { int pass = (int)t; t -= pass; tw.apply(pass % 2 == 0 ? t : 1 - t); continue; }
				tw.apply(Math.Min(t, 1));
			} catch (Exception e) { Engine.Report(e); tweens.Remove(tw); continue; }
			if (t < 1) continue;
			tweens.Remove(tw);
			string method = tw.args["oncomplete"] as string;
			if (method != null) (tw.args["oncompletetarget"] as GameObject ?? tw.target).SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Ends the object's tweens where they are.</summary>
	public static void Stop(GameObject target) { tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 to = (Vector3)args["scale"];
		Transform tr = target.transform;
		Add(target, "scale", args, () => { Vector3 from = tr.localScale; return t => tr.localScale = Lerp(from, to, t); });
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 to = (Vector3)args["position"];
		bool local = Flag(args, "islocal");
		Transform tr = target.transform;
		Add(target, "move", args, () => {
			Vector3 from = local ? tr.localPosition : tr.position;
			return t => { if (local) tr.localPosition = Lerp(from, to, t); else tr.position = Lerp(from, to, t); };
		});
	}

	/// <summary>Turns through the Euler angles from the present ones to the given ones (so -1500 on z spins).</summary>
	public static void RotateTo(GameObject target, Hashtable args) {
		Vector3 to = (Vector3)args["rotation"];
		bool local = Flag(args, "islocal");
		Transform tr = target.transform;
		Add(target, "rotate", args, () => {
			Vector3 from = local ? tr.localEulerAngles : tr.eulerAngles;
			return t => { Quaternion q = Quaternion.Euler(Lerp(from, to, t)); if (local) tr.localRotation = q; else tr.rotation = q; };
		});
	}

	/// <summary>The colour of the object's widget, else of its renderer's material.</summary>
	internal static Color GetColor(GameObject go) {
		UIWidget w = go.GetComponent<UIWidget>();
		return w != null ? w.color : go.GetComponent<Renderer>().material.color;
	}
	internal static void SetColor(GameObject go, Color c) {
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) w.color = c; else go.GetComponent<Renderer>().material.color = c;
	}
	static void Fade(GameObject target, Hashtable args, float to) {
		Add(target, "color", args, () => {
			Color c = GetColor(target);
			float from = c.a;
			return t => { c.a = Lerp(from, to, t); SetColor(target, c); };
		});
	}
	static void FadeFrom(GameObject target, Hashtable args, float from) {
		Color c = GetColor(target);
		float back = c.a;
		c.a = from;
		SetColor(target, c);
		Fade(target, args, back);
	}

	public static void FadeTo(GameObject target, Hashtable args) { Fade(target, args, Number(args, "alpha", 0)); }
	/// <summary>Sets the alpha given and fades back to the present one.</summary>
	public static void FadeFrom(GameObject target, Hashtable args) { FadeFrom(target, args, Number(args, "alpha", 0)); }

	/// <summary>Tweens the volume of the object's AudioSource.</summary>
	public static void AudioTo(GameObject target, Hashtable args) {
		AudioSource source = target.GetComponent<AudioSource>();
		Add(target, "audio", args, () => {
			float volume = source.volume, toVolume = Number(args, "volume", volume);
			return t => source.volume = Lerp(volume, toVolume, t);
		});
	}

	/// <summary>Sends each value from "from" to "to" to the object's "onupdate" method.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		float from = Number(args, "from", 0), to = Number(args, "to", 0);
		string method = (string)args["onupdate"];
		Add(target, "value", args, () => t => target.SendMessage(method, Lerp(from, to, t), SendMessageOptions.DontRequireReceiver));
	}

	/// <summary>Shakes the object around where it was by up to x, y, z, less as time goes on; ends there.</summary>
	public static void ShakePosition(GameObject target, Hashtable args) {
		Vector3 amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
		Transform tr = target.transform;
		Add(target, "shake", args, () => {
			Vector3 start = tr.position;
			return t => {
				Vector3 r = new Vector3((float)shake.NextDouble() * 2 - 1, (float)shake.NextDouble() * 2 - 1, (float)shake.NextDouble() * 2 - 1);
				tr.position = t >= 1 ? start : start + Vector3.Scale(amount, r) * (1 - t);
			};
		});
	}

	/// <summary>The full-screen fade object (black, clear at first); the one already there if any.</summary>
	public static GameObject CameraFadeAdd() {
		if (cameraFade != null) return cameraFade;
		cameraFade = new GameObject("CameraFade");
		cameraFade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		return cameraFade;
	}
	/// <summary>The fade's depth: how far in front it is drawn.</summary>
	public static void CameraFadeDepth(int depth) {
		Vector3 p = cameraFade.transform.position;
		cameraFade.transform.position = new Vector3(p.x, p.y, depth);
	}
	/// <summary>Fades the screen to "amount" of black.</summary>
	public static void CameraFadeTo(Hashtable args) { Fade(cameraFade, args, Number(args, "amount", 0)); }
	/// <summary>Sets the screen to "amount" of black and fades back.</summary>
	public static void CameraFadeFrom(Hashtable args) { FadeFrom(cameraFade, args, Number(args, "amount", 0)); }
}
