// Stand-in for the Unity engine's player loop: the one frame loop that the host calls. Each frame
// runs Start for new scripts, FixedUpdate and the physics in fixed steps of 0.02 s, Update, Invoke
// and coroutines, LateUpdate, then the end of the frame (destroys and the level load).
// Written from the game's calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	internal static class Engine {
		internal class Invocation { public string method; public float at; public float repeat; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static float fixedAccumulator;
		internal static string pendingLevel;
		internal static bool loading;
		/// <summary>What went wrong in the scripts' calls, as the engine's console would show it.</summary>
		internal static readonly List<string> errors = new List<string>();
		/// <summary>Runs each frame after the scripts' LateUpdate (the stand-ins' own work, such as sockets).</summary>
		internal static event Action frameHooks;
		/// <summary>Runs after the scripts' Update each frame, like a component updated by the engine (iTween).</summary>
		internal static event Action<float> tweenHooks;
		/// <summary>Run by Reset: the plug-in stand-ins forget their listeners and state, as a new run of the player would.</summary>
		internal static Action resetHooks;

		internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }
		internal static void Register(GameObject g) { objects.Add(g); }

		/// <summary>Removes every object and resets time: a new run of the player.</summary>
		internal static void Reset() {
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			objects.Clear(); destroyQueue.Clear(); errors.Clear();
			pendingLevel = null; loading = false; fixedAccumulator = 0;
			Time.Reset();
			AudioListener.pause = false; AudioListener.volume = 1;
			Input.Clear();
			frameHooks = null; tweenHooks = null;
			if (resetHooks != null) resetHooks();
		}

		/// <summary>Runs a plug-in's answer after LateUpdate, `frames` frames from now, as a native callback
		/// arrives; what it throws is reported like the scripts' errors.</summary>
		internal static void Later(int frames, Action answer) {
			int at = Time.frameCount + frames;
			Action hook = null;
			hook = () => {
				if (Time.frameCount < at) return;
				frameHooks -= hook;
				try { answer(); } catch (Exception e) { Report(e); }
			};
			frameHooks += hook;
		}

		internal static void Report(Exception e) {
			errors.Add(e.ToString());
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static bool CanConvert(object value, Type t) {
			if (value == null) return !t.IsValueType;
			if (t.IsInstanceOfType(value)) return true;
			return value is IConvertible && (t.IsPrimitive || t == typeof(string));
		}
		internal static object Convert(object value, Type t) {
			if (value == null || t.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static List<GameObject> ActiveTree(GameObject root) {
			List<GameObject> list = new List<GameObject>();
			if (!root.activeInHierarchy) return list;
			list.Add(root);
			foreach (Transform c in root.transform) list.AddRange(ActiveTree(c.gameObject));
			return list;
		}

		/// <summary>An object became active: new scripts wake, others are enabled again.</summary>
		internal static void Activate(GameObject root) {
			if (loading) return;
			foreach (GameObject g in ActiveTree(root)) {
				foreach (Component c in g.components.ToArray()) {
					if (!(c is MonoBehaviour mb) || c.destroyed) continue;
					if (!mb.awoken) Wake(mb);
					else if (mb.enabled) mb.CallMessage("OnEnable");
				}
			}
		}

		internal static void Wake(Component c) {
			if (loading || !(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			mb.CallMessage("Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.CallMessage("OnEnable");
		}

		/// <summary>Ends a scene load: the scene's scripts wake once all its objects exist.</summary>
		internal static void EndLoad() {
			loading = false;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && g.activeInHierarchy) Activate(g);
		}

		internal static void QueueDestroy(Object o) {
			if (!ReferenceEquals(o, null)) destroyQueue.Add(o);
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
				g.destroyed = true;
				g.transform.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			} else if (o is Component c) {
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			} else o.destroyed = true;
		}

		static void DestroyComponent(Component c) {
			if (c is MonoBehaviour mb && mb.awoken) {
				if (mb.enabled && mb.gameObject.activeInHierarchy) mb.CallMessage("OnDisable");
				mb.CallMessage("OnDestroy");
				mb.StopAllCoroutines();
				mb.invokes.Clear();
			}
			c.destroyed = true;
		}

		static IEnumerable<MonoBehaviour> Running() {
			foreach (GameObject g in objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.enabled && g.activeInHierarchy) yield return mb;
			}
		}

		static void RunStarts() {
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour mb in Running()) {
					if (mb.started || mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true; any = true;
					mb.CallMessage("Start");
				}
			}
		}

		/// <summary>Runs one frame of dt real seconds.</summary>
		internal static void Frame(float dt) {
			Time.BeginFrame(dt);
			RunStarts();

			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				foreach (MonoBehaviour mb in Running()) if (mb.started) mb.CallMessage("FixedUpdate");
				foreach (GameObject g in objects.ToArray())
					if (g.activeInHierarchy) { Rigidbody rb = g.GetComponent<Rigidbody>(); if (rb != null) rb.Step(Time.fixedDeltaTime); }
				Time.inFixedStep = false;
			}

			foreach (MonoBehaviour mb in Running()) if (mb.started) mb.CallMessage("Update");
			RunInvokes();
			ResumeCoroutines();
			if (tweenHooks != null) tweenHooks(dt);
			foreach (MonoBehaviour mb in Running()) if (mb.started) mb.CallMessage("LateUpdate");
			if (frameHooks != null) frameHooks();
			EndOfFrame();
		}

		static bool Ready(Coroutine c) {
			if (c.yieldFrame == Time.frameCount) return false;
			object w = c.waitFor;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
			if (w is Coroutine other) return other.done;
			return true;
		}

		static void ResumeCoroutines() {
			foreach (GameObject g in objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				foreach (Component comp in g.components.ToArray()) {
					if (!(comp is MonoBehaviour mb) || mb.destroyed) continue;
					foreach (Coroutine c in mb.coroutines.ToArray()) if (!c.done && Ready(c)) Step(c);
				}
			}
		}

		internal static void Step(Coroutine c) {
			if (c.done) return;
			bool moved;
			try { moved = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); moved = false; }
			if (!moved) { c.done = true; c.owner.coroutines.Remove(c); return; }
			object y = c.routine.Current;
			if (y is IEnumerator nested) y = c.owner.StartCoroutine(nested);
			c.waitFor = y;
			c.yieldFrame = Time.frameCount;
			if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}

		static void RunInvokes() {
			foreach (GameObject g in objects.ToArray()) {
				foreach (Component comp in g.components.ToArray()) {
					if (!(comp is MonoBehaviour mb) || mb.destroyed || mb.invokes.Count == 0) continue;
					foreach (Invocation i in mb.invokes.ToArray()) {
						if (!mb.invokes.Contains(i) || Time.time < i.at - 1e-5f) continue;
						if (i.repeat > 0) i.at += i.repeat; else mb.invokes.Remove(i);
						mb.CallMessage(i.method);
					}
				}
			}
		}

		static void EndOfFrame() {
			while (destroyQueue.Count > 0) { Object o = destroyQueue[0]; destroyQueue.RemoveAt(0); DestroyNow(o); }
			Input.Clear();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		/// <summary>Destroys every object not kept across loads, then has the host build the scene.</summary>
		internal static void LoadLevelNow(string level) {
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && !g.keep) DestroyNow(g);
			Application.loadedLevelName = level;
			loading = true;
			try { if (Application.sceneBuilder != null) Application.sceneBuilder(level); }
			finally { EndLoad(); }
		}

		/// <summary>Sends a message to every script of every active object (the application's pause and quit calls).</summary>
		internal static void SendToAll(string method, object value) {
			foreach (GameObject g in objects.ToArray()) g.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
