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
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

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
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		internal override Component Copy() {
			MonoBehaviour c = (MonoBehaviour)MemberwiseClone();
			typeof(MonoBehaviour).GetField("coroutines", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, new List<Coroutine>());
			typeof(MonoBehaviour).GetField("invokes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, new List<Engine.Invocation>());
			c.awoken = false; c.started = false;
			return c;
		}

		internal override void OnEnabledChanged(bool value) {
			if (!awoken || !gameObject.activeInHierarchy) return;
			CallMessage(value ? "OnEnable" : "OnDisable");
		}

		static MethodInfo FindMethod(Type t, string name, object value) {
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (n == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)
						|| Engine.CanConvert(value, m.GetParameters()[0].ParameterType)))) return m;
				}
			}
			return null;
		}

		/// <summary>Calls a method by name, with an optional argument; a method that yields runs as a coroutine.</summary>
		internal bool CallMessage(string method, object value = null) {
			MethodInfo m = FindMethod(GetType(), method, value);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) };
			object result;
			try { result = m.Invoke(this, args); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException); return true; }
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = FindMethod(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) };
			return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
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
		public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine c in coroutines.ToArray()) if (c.routine == routine) { c.done = true; coroutines.Remove(c); }
		}
		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }

		public static new void print(object message) { Debug.Log(message); }
	}
}
