// Stand-in for the Unity engine's MonoBehaviour: Awake, OnEnable/OnDisable, Start before the
// first Update, messages by name, coroutines and Invoke in scaled time. Written from the
// game's calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
		internal MonoBehaviour owner;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		internal override Component Copy() {
			// MemberwiseClone makes the copy share every list, array or other reference a field
			// holds with the original; Unity's Instantiate gives the copy its own copies of
			// serialized lists and arrays.
			MonoBehaviour c = (MonoBehaviour)MemberwiseClone();
			c.coroutines = new List<Coroutine>();
			c.invokes = new List<Engine.Invocation>();
			c.awoken = false; c.started = false;
			return c;
		}

		internal override void OnEnabledChanged(bool value) {
			if (!awoken || !gameObject.activeInHierarchy) return;
			CallMessage(value ? "OnEnable" : "OnDisable");
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The method of that name (private and inherited ones too) taking nothing or the value.</summary>
		static MethodInfo FindMethod(Type type, string name, object value) {
			string key = type.FullName + "." + name + ":" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0 || (p.Length == 1 && Engine.CanConvert(value, p[0].ParameterType))) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		static object[] Arguments(MethodInfo m, object value) {
			return m.GetParameters().Length == 0 ? null : new object[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) };
		}

		/// <summary>Calls a method by name, with an optional argument; a method that yields runs as a coroutine.</summary>
		internal bool CallMessage(string method, object value = null) {
			MethodInfo m = FindMethod(GetType(), method, value);
			if (m == null) return false;
			object result;
			try { result = m.Invoke(this, Arguments(m, value)); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException); return true; }
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = FindMethod(GetType(), methodName, null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, Arguments(m, null)), methodName);
		}
		Coroutine StartCoroutine(IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine { routine = routine, methodName = methodName, owner = this };
			if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); c.done = true; return c; }
			coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) { c.done = true; coroutines.Remove(c); }
		}
		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
