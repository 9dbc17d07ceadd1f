// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with messages called by name, Instantiate copying a whole tree and Destroy at the
// end of the frame. The frame loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum HideFlags { None, HideAndDontSave = 61 }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	/// <summary>
	/// The attribute only marks the class; AddComponent here never adds the required components,
	/// unlike in Unity.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string s) { } }

	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get => _name; set => _name = value; }
		public HideFlags hideFlags;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : (o == null && !this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";
		/// <summary>
		/// Hash codes can repeat between objects, whereas Unity's instance IDs are unique.
		/// </summary>
		public int GetInstanceID() => base.GetHashCode();

		public static void Destroy(Object o) => Destroy(o, 0);
		public static void Destroy(Object o, float t) { if (o) Engine.QueueDestroy(o, t); }
		public static void DestroyImmediate(Object o) { if (o) Engine.DestroyNow(o); }
		/// <summary>
		/// Does nothing, unlike Unity, which keeps the object through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object Instantiate(Object original) => Instantiate(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The clone is enabled (Awake and OnEnable) inside this call, before the position and
			// rotation are set. Those callbacks therefore see the source's position, whereas in
			// Unity they see the given one.
			var o = Instantiate(original, null);
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) { go.transform.position = position; go.transform.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
		internal static Object Instantiate(Object original, Transform parent)
		{
			if (original is GameObject g) return Cloner.Clone(g, parent);
			if (original is Component c)
			{
				var root = Cloner.Clone(c.gameObject, parent);
				return root.GetComponent(c.GetType());
			}
			// Objects that are neither a GameObject nor a Component come back as the same
			// instance, not as a copy as in Unity.
			return original;
		}

		public static Object FindObjectOfType(Type t) => Engine.AllComponents().FirstOrDefault(c => t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type t) => Engine.AllComponents().Where(c => t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).Cast<Object>().ToArray();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true;
		/// <summary>A loaded prefab: kept out of the scene, its scripts never run.</summary>
		internal bool isAsset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform();
			Attach(transform);
			if (!asset) Engine.roots.Add(this);
		}
		public GameObject(string name, params Type[] types) : this(name) { foreach (var t in types) AddComponent(t); }

		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => !destroyed && selfActive && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy);
		/// <summary>Unity 4's flag: reads the hierarchy state, sets this object only.</summary>
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActiveRecursively(bool v) { SetActive(v); foreach (Transform c in transform) c.gameObject.SetActiveRecursively(v); }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			var before = AllBehaviours().Where(b => b.gameObject.activeInHierarchy).ToList();
			selfActive = value;
			if (!value) { foreach (var b in before) Engine.Disable(b); }
			else { foreach (var b in AllBehaviours().ToList()) if (b.gameObject.activeInHierarchy) Engine.Enable(b); }
		}

		internal IEnumerable<Behaviour> AllBehaviours()
		{
			foreach (var c in components.ToArray()) if (c is Behaviour b) yield return b;
			foreach (var t in transform.children.ToArray()) foreach (var b in t.gameObject.AllBehaviours()) yield return b;
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Cloner.InitSerialized(c, 0);
			Attach(c);
			if (activeInHierarchy && c is Behaviour b) Engine.Enable(b);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string typeName) => AddComponent(Engine.FindType(typeName));

		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string typeName) { var t = Engine.FindType(typeName, false); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type t) => components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
		public Component GetComponentInChildren(Type t) => GetComponentsInChildren(t, false).FirstOrDefault();
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public Component[] GetComponentsInChildren(Type t) => GetComponentsInChildren(t, false);
		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			var list = new List<Component>();
			Collect(t, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		void Collect(Type t, bool inactive, List<Component> list)
		{
			if (!inactive && !selfActive) return;
			list.AddRange(GetComponents(t));
			foreach (var c in transform.children.ToArray()) c.gameObject.Collect(t, inactive, list);
		}

		public bool CompareTag(string t) => tag == t;
		/// <summary>Unity 4's shortcut property.</summary>
		public Animation animation => GetComponent<Animation>();

		public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions o) => SendMessage(method, null, o);
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed) Engine.Call(m, method, value, true);
		}
		public void BroadcastMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			SendMessage(method, value, o);
			foreach (var c in transform.children.ToArray()) c.gameObject.BroadcastMessage(method, value, o);
		}

		public static GameObject Find(string name)
		{
			foreach (var r in Engine.roots.ToArray())
			{
				if (!r.activeInHierarchy) continue;
				if (r.name == name) return r;
				var f = r.transform.FindDeep(name);
				if (f) return f.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Every primitive gets a BoxCollider and no MeshFilter. Unity gives a sphere a
			// SphereCollider, a capsule or cylinder a CapsuleCollider and a plane or quad a
			// MeshCollider, and it adds a MeshFilter.
			var g = new GameObject(type.ToString());
			g.AddComponent<MeshRenderer>();
			g.AddComponent<BoxCollider>();
			return g;
		}
	}

	public class Component : Object
	{
		GameObject _go;
		public GameObject gameObject { get => _go; internal set => _go = value; }
		public Transform transform => _go?.transform;
		public override string name { get => _go?.name; set { if (_go != null) _go.name = value; } }
		public string tag { get => _go.tag; set => _go.tag = value; }
		public Component GetComponent(Type t) => _go.GetComponent(t);
		public T GetComponent<T>() => _go.GetComponent<T>();
		public Component GetComponent(string t) => _go.GetComponent(t);
		public Component[] GetComponents(Type t) => _go.GetComponents(t);
		public Component GetComponentInChildren(Type t) => _go.GetComponentInChildren(t);
		public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>();
		public Component[] GetComponentsInChildren(Type t) => _go.GetComponentsInChildren(t);
		public Component[] GetComponentsInChildren(Type t, bool inactive) => _go.GetComponentsInChildren(t, inactive);
		public T[] GetComponentsInChildren<T>(bool inactive = false) => _go.GetComponentsInChildren<T>(inactive);
		public bool CompareTag(string t) => _go.CompareTag(t);
		public void SendMessage(string m) => _go.SendMessage(m);
		public void SendMessage(string m, object v) => _go.SendMessage(m, v);
		public void SendMessage(string m, object v, SendMessageOptions o) => _go.SendMessage(m, v, o);
		public void BroadcastMessage(string m, object v = null) => _go.BroadcastMessage(m, v);
		/// <summary>Unity 4's shortcut properties.</summary>
		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get => _parent; set => SetParent(value); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			// Only position and scale are kept when worldPositionStays is true. The world rotation
			// changes with the new parent, whereas Unity keeps it as well.
			Vector3 pos = position, scale = lossyScale;
			var go = gameObject;
			bool wasActive = go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this); else Engine.roots.Remove(go);
			_parent = p;
			if (p != null) p.children.Add(this); else if (!go.isAsset) Engine.roots.Add(go);
			if (worldPositionStays)
			{
				position = pos;
				Vector3 ps = p ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool nowActive = go.activeInHierarchy;
			if (wasActive != nowActive)
				foreach (var b in go.AllBehaviours().ToList()) { if (nowActive) Engine.Enable(b); else Engine.Disable(b); }
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;
		internal void SetParentRaw(Transform p) { _parent = p; p.children.Add(this); }

		public Vector3 lossyScale => _parent ? Vector3.Scale(_parent.lossyScale, localScale) : localScale;
		public Vector3 position
		{
			// Parent rotation is never applied: the world position is the parent's position plus
			// the scaled local offset, whereas Unity also rotates the offset.
			get => _parent ? _parent.position + Vector3.Scale(_parent.lossyScale, localPosition) : localPosition;
			set
			{
				if (!_parent) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		/// <summary>
		/// Angles are added per axis instead of being composed as rotations, as Unity does.
		/// </summary>
		public Vector3 eulerAngles { get => _parent ? _parent.eulerAngles + localEulerAngles : localEulerAngles; set => localEulerAngles = _parent ? value - _parent.eulerAngles : value; }
		public Quaternion localRotation { get => Quaternion.Euler(localEulerAngles); set => localEulerAngles = value.euler; }
		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.euler; }
		/// <summary>
		/// These are fixed world axes whatever the rotation; in Unity they follow the object's
		/// rotation.
		/// </summary>
		public Vector3 forward => Vector3.forward;
		public Vector3 up => Vector3.up;
		public Vector3 right => Vector3.right;
		public Transform root => _parent ? _parent.root : this;
		public int childCount => children.Count;
		public int GetChildCount() => children.Count;
		public Transform GetChild(int i) => children[i];
		/// <summary>
		/// A root always gives 0, whereas Unity gives its index among the scene's roots.
		/// </summary>
		public int GetSiblingIndex() => _parent ? _parent.children.IndexOf(this) : 0;
		public void Rotate(Vector3 e) => localEulerAngles += e;
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		/// <summary>
		/// Adds to localPosition, so the move is scaled by the parent's scale and ignores rotation.
		/// Unity's default Translate moves along the object's own axes in world units.
		/// </summary>
		public void Translate(Vector3 d) => localPosition += d;
		/// <summary>Turns nothing (angles are kept as values only).</summary>
		public void LookAt(Transform t) { }
		public void LookAt(Vector3 p) { }
		/// <summary>
		/// Ignores rotation, unlike in Unity.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) { var s = lossyScale; var d = p - position; return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z)); }
		public bool IsChildOf(Transform t) => this == t || (_parent && _parent.IsChildOf(t));
		public void DetachChildren() { foreach (var c in children.ToArray()) c.parent = null; }

		/// <summary>A child by name, or by a path of names joined with '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		internal Transform FindDeep(string name)
		{
			if (name.Contains('/')) return Find(name);
			foreach (var c in children.ToArray())
			{
				if (!c.gameObject.selfActive) continue;
				if (c.name == name) return c;
				var f = c.FindDeep(name);
				if (f) return f;
			}
			return null;
		}
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject && gameObject.activeInHierarchy && this is MonoBehaviour m)
					Engine.Call(m, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
		public bool isActiveAndEnabled => _enabled && gameObject && gameObject.activeInHierarchy;
		internal bool awoken, started, enabledCalled;
		/// <summary>Per-frame work of the engine's own components (Animation, AudioSource, ...).</summary>
		internal virtual void Tick() { }
	}

	public class Coroutine
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal Coroutine waiting;
		internal float waitUntil;
		internal bool done;
		internal string methodName;
		internal int startFrame;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object value)
		{
			var r = (IEnumerator)Engine.Call(this, method, value, false);
			return r == null ? null : Engine.StartCoroutine(this, r, method);
		}
		public void StopCoroutine(string method) { foreach (var c in coroutines.ToArray()) if (c.methodName == method) { c.done = true; coroutines.Remove(c); } }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines.ToArray()) if (c.stack.Contains(routine)) { c.done = true; coroutines.Remove(c); } }
		public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
		public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

		public void Invoke(string method, float time) => Engine.Invoke(this, method, time, -1);
		public void InvokeRepeating(string method, float time, float rate) => Engine.Invoke(this, method, time, rate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string method) => Engine.CancelInvoke(this, method);
		public bool IsInvoking(string method) => Engine.IsInvoking(this, method);

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>Instantiate: copies a tree with its components' serialized fields; references that point
	/// inside the copied tree are remapped to the copies.</summary>
	static class Cloner
	{
		public static GameObject Clone(GameObject src, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			var root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			var t = root.transform;
			if (parent) t.SetParent(parent, false);
			else { Engine.roots.Add(root); t.localPosition = src.transform.position; t.localScale = src.transform.lossyScale; }
			// Awake and OnEnable run once the copy stands in the scene, as in the engine.
			if (root.activeInHierarchy) foreach (var b in root.AllBehaviours().ToList()) if (b.gameObject.activeInHierarchy) Engine.Enable(b);
			return root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children)
			{
				if (child.destroyed) continue;
				var cc = CopyTree(child.gameObject, map);
				cc.transform.SetParentRaw(go.transform);
			}
			go.isAsset = false;
			return go;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			// The walk stops at MonoBehaviour and Behaviour, so the enabled flag is never copied.
			// A disabled component therefore comes back enabled in a clone, unlike in Unity.
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
						yield return f;
		}

		/// <summary>As the engine's serializer does, serialized arrays, lists and serializable classes that
		/// are left null get an empty value.</summary>
		internal static void InitSerialized(object o, int depth)
		{
			if (depth > 5) return;
			foreach (var f in SerializedFields(o.GetType()))
			{
				var t = f.FieldType;
				if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) continue;
				object v = t.IsArray ? System.Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
				if (!t.IsArray && !(v is IList)) InitSerialized(v, depth + 1);
				f.SetValue(o, v);
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			var t = v.GetType();
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is System.Array a)
			{
				var na = System.Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && t.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in l) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (t.IsValueType) return v;
			// A nested object gets every instance field that is not readonly copied, including
			// private fields without SerializeField, whereas Unity copies only the serialized
			// ones.
			var copy = Activator.CreateInstance(t, true);
			for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}
	}

}
