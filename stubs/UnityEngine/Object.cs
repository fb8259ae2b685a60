// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform.
// Written from the game's calls; not the engine's code. A destroyed object equals null, and an
// object converts to bool, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys the object at the end of the frame (a component, or a GameObject with its children).</summary>
		public static void Destroy(Object o) { Engine.QueueDestroy(o); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o is Component c ? c.gameObject : null);
			// The root of the object's tree is marked, so a child passed here keeps its whole
			// tree; Unity applies DontDestroyOnLoad only to root objects and warns for a child.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		/// <summary>A copy of a GameObject (with copies of its components and children) or of a component's object.</summary>
		public static Object Instantiate(Object original) {
			if (original is GameObject g) return g.Clone(null);
			if (original is Component c) { GameObject copy = c.gameObject.Clone(null); return copy.GetComponent(c.GetType()); }
			// Anything that is neither a GameObject nor a Component comes back as the same
			// instance; Unity's Instantiate makes a new copy of it, such as a material.
			return original;
		}
		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject g in Engine.Objects()) {
				if (!g.activeInHierarchy) continue;
				T c = g.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool activeSelfValue = true;
		/// <summary>
		/// Any text is accepted as a tag; Unity throws when a tag not defined in the project is
		/// set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			if (value == activeSelfValue) return;
			List<GameObject> before = Engine.ActiveTree(this);
			activeSelfValue = value;
			if (value) Engine.Activate(this); else foreach (GameObject g in before) g.Deactivated();
		}

		internal void Deactivated() {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.enabled && mb.awoken) mb.CallMessage("OnDisable"); }
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return null;
		}
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class {
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Calls the named method (private ones too) on every script of this object; not on an inactive object.</summary>
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb && !mb.destroyed) received |= mb.CallMessage(method, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>The active object with that name; a name holding '/' is a path from a root object.</summary>
		public static GameObject Find(string name) {
			if (name == null) return null;
			if (name.Contains("/")) {
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject g in Engine.Objects()) {
					if (g.transform.parent != null || g.name != parts[0]) continue;
					Transform t = g.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject g in Engine.Objects()) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal GameObject Clone(Transform parent) {
			// The copy keeps the original's name; Unity's Instantiate adds "(Clone)" to the copied
			// root's name, so name lookups can differ.
			GameObject copy = new GameObject(name) { tag = tag, activeSelfValue = activeSelfValue };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach (Transform child in transform) child.gameObject.Clone(copy.transform);
			if (parent == null && copy.activeInHierarchy) Engine.Activate(copy);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		internal virtual Component Copy() {
			Component c = (Component)MemberwiseClone();
			c.OnCopied();
			return c;
		}
		internal virtual void OnCopied() { }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }

	}

	public class Behaviour : Component {
		bool enabledValue = true;
		public bool enabled {
			get { return enabledValue; }
			set {
				if (value == enabledValue) return;
				enabledValue = value;
				OnEnabledChanged(value);
			}
		}
		internal virtual void OnEnabledChanged(bool value) { }
	}

	public class Transform : Component, IEnumerable {
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>A new parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentValue; }
			set {
				Vector3 pos = position; Quaternion rot = rotation;
				if (parentValue != null) parentValue.children.Remove(this);
				parentValue = value;
				if (value != null) value.children.Add(this);
				// Only position and rotation are restored, so localScale stays and the world scale
				// changes with the new parent's; Unity's parent setter keeps the world scale too.
				position = pos; rotation = rot;
			}
		}
		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Transform Find(string n) {
			// Only direct children are matched, by exact name; Unity's Transform.Find also takes a
			// path such as "a/b" through grandchildren.
			foreach (Transform c in children) if (c.name == n) return c;
			return null;
		}

		public Vector3 lossyScale {
			get { Vector3 s = parentValue == null ? Vector3.one : parentValue.lossyScale; return Vector3.Scale(s, localScale); }
		}
		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		internal override Component Copy() { throw new InvalidOperationException("a Transform is not copied"); }
	}
}
