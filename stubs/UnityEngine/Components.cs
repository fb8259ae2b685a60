// Stand-in for the Unity engine's built-in components: Rigidbody, Collider, Collision, Renderer,
// Material, textures, Camera, audio, particles, TrailRenderer and Animation. Nothing is drawn or
// heard (the renderer and the sound device are not rebuilt); each keeps the state the scripts
// set and read. Written from the game's calls; not the engine's code.
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode { Impulse }

	/// <summary>A body moved each fixed step: impulses change its velocity, gravity pulls it down
	/// (never below the height it rests at) and friction slows it until it sleeps. Moving it through
	/// its transform wakes it until a step finds it where the last one left it.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public float drag = 0.5f;
		internal float? restHeight;
		Vector3? left; // where the last step left it
		bool moved; // moved through its transform since then: awake

		/// <summary>An impulse on a body of unit mass: it changes the velocity at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime; }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }

		/// <summary>Nearly still (under the engine's sleep threshold), and not moved through its transform before the last step.</summary>
		public bool IsSleeping() { return !moved && velocity.sqrMagnitude < 0.01f && angularVelocity.sqrMagnitude < 0.01f; }

		internal void Step(float dt) {
			if (restHeight == null) restHeight = transform.position.y;
			Vector3 p = transform.position;
			moved = left != null && p != left.Value;
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
			p += velocity * dt;
			bool grounded = p.y <= restHeight.Value;
			if (grounded) { p.y = restHeight.Value; if (velocity.y < 0) velocity.y = 0; }
			transform.position = p;
			left = p;
			float slow = grounded ? 1.5f + drag : drag;
			velocity *= Mathf.Max(0, 1 - slow * dt);
			angularVelocity *= Mathf.Max(0, 1 - 1.5f * dt);
			if (grounded && velocity.sqrMagnitude < 0.04f) velocity = Vector3.zero;
			if (angularVelocity.sqrMagnitude < 0.04f) angularVelocity = Vector3.zero;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	/// <summary>What a collision call receives.</summary>
	public class Collision {
		public GameObject gameObject { get; }
		public Vector3 relativeVelocity { get; }
		public Collision(GameObject other, Vector3 relativeVelocity) { gameObject = other; this.relativeVelocity = relativeVelocity; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		/// <summary>Keeps the texture under its property name.</summary>
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material own;
		public Material material { get { if (own == null) own = new Material { name = name }; return own; } set { own = value; } }
		internal override void OnCopied() { own = null; }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main {
			get {
				foreach (GameObject g in Engine.Objects()) {
					if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		/// <summary>Screen pixels of a world point: a perspective projection.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			float half = Mathf.Max(0.0001f, local.z) * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float sx = local.x / (half * w / h), sy = local.y / half;
			return new Vector3(Screen.width * rect.x + (sx + 1) / 2 * w, Screen.height * rect.y + (sy + 1) / 2 * h, local.z);
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour {
		public static bool pause;
		public static float volume = 1;
	}

	/// <summary>The legacy particle emitter: emit switches it on, Emit gives one burst.</summary>
	public class ParticleEmitter : Component {
		public bool emit;
		public bool enabled = true;
		public int bursts { get; private set; }
		public void Emit() { bursts++; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class TrailRenderer : Renderer {
		public float time = 1;
	}

	public class Animation : Behaviour {
		public string playing { get; private set; }
		public bool isPlaying { get { return playing != null; } }
		public bool Play(string clip) { playing = clip; return true; }
	}
}
