// Stand-in for Unity's built-in components: colliders with trigger events and raycasts, Camera,
// Animation (clips with lengths), AudioSource, ParticleSystem, renderers and materials. Plain, but
// the game's code really runs on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// The base reports no box, so SphereCollider and MeshCollider, which do not override it,
		/// are never hit by Raycast and never raise trigger events, unlike in Unity.
		/// </summary>
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Builds an axis-aligned box from position and lossy scale and ignores rotation, whereas
		/// Unity turns the box with the object.
		/// </summary>
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			var s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(s, center);
			Vector3 h = Vector3.Scale(s, size) * 0.5f;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h; max = c + h;
			return true;
		}
	}
	public class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; }
	public class MeshCollider : Collider { }
	public class Rigidbody : Component { public bool isKinematic; public bool useGravity; }

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live() => Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

		/// <summary>Sends OnTriggerEnter/Stay/Exit(Collider) to both objects of each pair in which one is a trigger.</summary>
		internal static void Simulate()
		{
			var cols = Live().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Any overlapping pair that includes a trigger gets messages; unlike Unity,
					// neither object needs a Rigidbody.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!a.Bounds(out var amin, out var amax) || !b.Bounds(out var bmin, out var bmax)) continue;
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
				}
			foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Send(p, "OnTriggerExit");
			touching = now;
		}

		static void Send((Collider a, Collider b) p, string message)
		{
			if (p.a && p.a.gameObject.activeInHierarchy) p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
			if (p.b && p.b.gameObject.activeInHierarchy) p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.MaxValue, -1);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray, out hit, distance, -1);
		/// <summary>The nearest enabled collider on the ray within the distance and the layer mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default;
			float best = float.MaxValue;
			foreach (var c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Bounds(out var min, out var max)) continue;
				// Slab starts at t0 = 0, so a ray whose origin lies inside a box hits it at
				// distance 0, whereas Unity does not report colliders that contain the origin.
				if (!Slab(ray, min, max, out float d) || d > distance || d >= best) continue;
				best = d;
				hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hit.collider != null;
		}

		static bool Slab(Ray r, Vector3 min, Vector3 max, out float dist)
		{
			float t0 = 0, t1 = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i];
				if (Math.Abs(d) < 1e-8f) { if (o < min[i] || o > max[i]) { dist = 0; return false; } continue; }
				float a = (min[i] - o) / d, b = (max[i] - o) / d;
				if (a > b) (a, b) = (b, a);
				t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
				if (t0 > t1) { dist = 0; return false; }
			}
			dist = t0;
			return true;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Defaults to orthographic, unlike a new Unity camera. The conversions below always use
		/// orthographic math and ignore fieldOfView and the camera's rotation.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 1;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float fieldOfView = 60;
		public int cullingMask = -1;
		public float depth;
		public Color backgroundColor;
		public static Camera main => Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));
		public static Camera[] allCameras => Engine.AllComponents().OfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
		float Unit => orthographicSize * 2 / Screen.height;
		/// <summary>Maps a screen point onto the camera's plane; the ray looks along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)) - new Vector3(0, 0, 0), Vector3.forward);
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w) { var s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	[Serializable]
	public class AnimationClip : Object
	{
		public string clipName;
		public float length = 1;
		public WrapMode wrapMode;
		public override string name { get => clipName; set => clipName = value; }
		/// <summary>
		/// The event is dropped, so animation events never call their functions here, unlike in
		/// Unity.
		/// </summary>
		public void AddEvent(AnimationEvent e) { }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
		public float floatParameter;
		public string stringParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
		public float time;
		public bool enabled;
		public float weight = 1;
		public WrapMode wrapMode;
		public AnimationClip clip;
		public float normalizedTime { get => length > 0 ? time / length : 1; set => time = value * length; }
	}

	/// <summary>Legacy animation: named clips with lengths; a clip ends when its length has passed
	/// (a looping clip plays on).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip[] clips = new AnimationClip[0];
		public AnimationClip clip;
		public bool playAutomatically;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states;
		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new Dictionary<string, AnimationState>();
					foreach (var c in clips) if (c != null) states[c.name] = new AnimationState { name = c.name, length = c.length, clip = c, wrapMode = c.wrapMode };
				}
				return states;
			}
		}
		public AnimationState this[string name] => States.TryGetValue(name, out var s) ? s : null;
		public bool isPlaying => States.Values.Any(s => s.enabled);
		public bool IsPlaying(string name) => this[name]?.enabled == true;
		public int GetClipCount() => States.Count;
		public AnimationClip GetClip(string name) => this[name]?.clip;
		public bool Play() => clip != null ? Play(clip.name) : (clips.Length > 0 && Play(clips[0].name));
		public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
		public bool Play(string name, PlayMode mode)
		{
			var s = this[name];
			if (s == null) return false;
			foreach (var o in States.Values) o.enabled = false;
			s.enabled = true; s.time = 0;
			return true;
		}
		public void CrossFade(string name) => Play(name);
		public void CrossFade(string name, float fade) => Play(name);
		/// <summary>
		/// Starts the clip only when nothing is playing and otherwise does nothing, whereas Unity
		/// starts it once the current clip ends.
		/// </summary>
		public AnimationState PlayQueued(string name) { if (!isPlaying) Play(name); return this[name]; }
		public void Stop() { foreach (var s in States.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
		public void Sample() { }
		public void AddClip(AnimationClip c, string name)
		{
			c.name = name;
			clips = clips.Append(c).ToArray();
			States[name] = new AnimationState { name = name, length = c.length, clip = c, wrapMode = c.wrapMode };
		}
		internal override void Tick()
		{
			foreach (var s in States.Values.Where(s => s.enabled))
			{
				s.time += Time.deltaTime * s.speed;
				var wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time >= s.length && wrap != WrapMode.Loop && wrap != WrapMode.PingPong && wrap != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
			}
		}
		public IEnumerator GetEnumerator() => States.Values.ToList().GetEnumerator();
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public void Play(string state) { }
		public void Play(string state, int layer) { }
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool v) { }
	}

	/// <summary>An audio source: plays its clip for the clip's length (or on, if looping). Every Play
	/// is written to the log of sounds played, which the host prints.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake;
		float playedFor = -1;
		public static List<string> Played = new List<string>();
		public bool isPlaying => playedFor >= 0;
		public float time => Math.Max(playedFor, 0);
		public void Play()
		{
			playedFor = 0;
			Played.Add(clip ? clip.name : "(none)");
		}
		public void Play(ulong delay) => Play();
		public void PlayOneShot(AudioClip c) { Played.Add(c ? c.name : "(none)"); }
		public void PlayOneShot(AudioClip c, float v) => PlayOneShot(c);
		public void Stop() { playedFor = -1; }
		/// <summary>
		/// Forgets the position just as Stop does, so time returns to 0 and a later Play restarts
		/// the clip; Unity's Pause keeps the position.
		/// </summary>
		public void Pause() { playedFor = -1; }
		internal override void Tick()
		{
			if (playedFor < 0) return;
			playedFor += Time.deltaTime;
			if (!loop && playedFor >= (clip ? clip.length : 0)) playedFor = -1;
		}
	}
	public class AudioListener : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public float startLifetime = 1, startSpeed = 1, emissionRate = 10, duration = 1;
		public bool loop;
		bool playing;
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		public void Clear() { }
		public void Pause() { playing = false; }
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Shader : Object
	{
		/// <summary>
		/// Never gives null: an unknown name still yields a shader, whereas Unity returns null.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		public Color color = Color.white;
		public int renderQueue = 2000;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(Shader s) { shader = s; }
		public Material(Material m) { shader = m.shader; mainTexture = m.mainTexture; color = m.color; renderQueue = m.renderQueue; }
		public Material() { }
		public void SetColor(string n, Color c) { colors[n] = c; if (n == "_Color") color = c; }
		public Color GetColor(string n) => colors.TryGetValue(n, out var c) ? c : color;
		public bool HasProperty(string n) => true;
		public void SetTexture(string n, Texture t) { mainTexture = t; }
		public void SetFloat(string n, float v) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		/// <summary>
		/// Gives the same object as sharedMaterial, whereas Unity gives each renderer its own copy
		/// when material is first read.
		/// </summary>
		public Material material { get => _material ?? (_material = new Material()); set => _material = value; }
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
		public Material[] sharedMaterials { get => materials; set => materials = value; }
		public int sortingOrder;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class MeshFilter : Component { }
	public class TrailRenderer : Renderer { }
}
