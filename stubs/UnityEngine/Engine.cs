// Stand-in for Unity's player loop: a frame loop of fixed simulated steps that runs Awake, OnEnable,
// Start, Update, coroutines, Invoke, LateUpdate, OnGUI, trigger events and delayed Destroy, plus
// Time and Debug. The host (host/) calls Engine.Step / Engine.Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		internal static List<GameObject> roots = new List<GameObject>();
		static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		class InvokeEntry { public MonoBehaviour m; public string method; public float at, rate; }
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		/// <summary>Exceptions thrown by the game's scripts; logged and the frame goes on, as in the engine.</summary>
		public static List<Exception> Errors = new List<Exception>();
		/// <summary>Per-frame hooks of the stand-ins (physics, tweens of the libraries).</summary>
		public static event Action BeforeUpdate;

		public static IEnumerable<GameObject> AllObjects()
		{
			foreach (var r in roots.ToArray()) foreach (var g in Tree(r)) yield return g;
		}
		static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (var c in g.transform.children.ToArray()) foreach (var x in Tree(c.gameObject)) yield return x;
		}
		public static IEnumerable<Component> AllComponents() => AllObjects().SelectMany(g => g.components.ToArray()).Where(c => !c.destroyed);

		/// <summary>Starts a new scene: everything is dropped and the clock starts again.</summary>
		public static void Reset()
		{
			foreach (var r in roots.ToArray()) DestroyNow(r);
			roots.Clear(); destroyQueue.Clear(); invokes.Clear(); Errors.Clear();
			Time.Reset();
			Random.InitState(1);
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.Advance(FrameTime);
			BeforeUpdate?.Invoke();
			Physics.Simulate();
			var behaviours = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<Behaviour>().ToList();
			foreach (var b in behaviours)
			{
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (b is MonoBehaviour m)
				{
					if (!m.started) { m.started = true; Call(m, "Start", null, true); }
					if (!b.destroyed) Call(m, "Update", null, true);
				}
				else b.Tick();
			}
			foreach (var inv in invokes.ToArray())
			{
				if (Time.time < inv.at) continue;
				if (!inv.m) { invokes.Remove(inv); continue; }
				if (inv.rate < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.rate, FrameTime);
				Call(inv.m, inv.method, null, false);
			}
			foreach (var b in behaviours.OfType<MonoBehaviour>())
				foreach (var co in b.coroutines.ToArray())
				{
					if (co.done || b.destroyed) continue;
					if (co.startFrame == Time.frameCount) continue;
					if (co.waiting != null && !co.waiting.done) continue;
					if (Time.time < co.waitUntil) continue;
					co.waiting = null;
					Advance(co);
				}
			foreach (var m in behaviours.OfType<MonoBehaviour>())
				if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Call(m, "LateUpdate", null, true);
			GUI.BeginFrame();
			foreach (var m in behaviours.OfType<MonoBehaviour>())
				if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnGUI", null, true);
			GUI.EndFrame();
			Input.EndFrame();
			foreach (var d in destroyQueue.ToArray())
				if (Time.time >= d.at) { destroyQueue.Remove(d); DestroyNow(d.obj); }
		}

		/// <summary>Lets the given game time pass (at the current time scale, at least one frame).</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds;
			int guard = 0;
			do { Step(); } while (Time.time < end - 1e-4f && ++guard < 1000000 && (Time.timeScale > 0 || guard < seconds / FrameTime));
		}

		internal static void Enable(Behaviour b)
		{
			if (b.destroyed) return;
			if (b is MonoBehaviour m)
			{
				if (!m.awoken) { m.awoken = true; Call(m, "Awake", null, true); }
				if (m.enabled && !m.enabledCalled && !m.destroyed && m.gameObject.activeInHierarchy) { m.enabledCalled = true; Call(m, "OnEnable", null, true); }
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (b is MonoBehaviour m)
			{
				m.StopAllCoroutines();
				if (m.enabledCalled) { m.enabledCalled = false; Call(m, "OnDisable", null, true); }
			}
		}

		internal static void QueueDestroy(Object o, float t) => destroyQueue.Add((o, Time.time + t));

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var b in g.AllBehaviours().ToList()) { Disable(b); if (b is MonoBehaviour m && m.awoken) Call(m, "OnDestroy", null, true); }
				foreach (var x in Tree(g).ToList()) { x.destroyed = true; foreach (var c in x.components) c.destroyed = true; }
				var p = g.transform.parent;
				if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
				return;
			}
			if (o is Transform t) { DestroyNow(t.gameObject); return; }
			if (o is Component comp)
			{
				if (comp is Behaviour b) { Disable(b); if (b is MonoBehaviour m && m.awoken) Call(m, "OnDestroy", null, true); }
				comp.destroyed = true;
				comp.gameObject?.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		/// <summary>Calls a message by name on the most derived type that declares it. A method with one
		/// parameter gets the value; one with none is called without it.</summary>
		internal static object Call(MonoBehaviour m, string name, object arg, bool optional)
		{
			var mi = FindMethod(m.GetType(), name, arg);
			if (mi == null) return null;
			try
			{
				var ps = mi.GetParameters();
				return mi.Invoke(m, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
			return null;
		}

		public static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (v is IConvertible && (t.IsPrimitive || t == typeof(string))) return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
			return v;
		}

		static MethodInfo FindMethod(Type type, string name, object arg)
		{
			int key = arg == null ? 0 : 1;
			if (methods.TryGetValue((type, name, key), out var found)) return found;
			MethodInfo best = null;
			for (var t = type; t != null && t != typeof(object) && best == null; t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToList();
				best = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && arg != null && (x.GetParameters()[0].ParameterType.IsInstanceOfType(arg) || arg is IConvertible))
					?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
					?? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && arg == null && !x.GetParameters()[0].ParameterType.IsValueType);
			}
			methods[(type, name, key)] = best;
			return best;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = m, methodName = name, startFrame = Time.frameCount };
			co.stack.Push(routine);
			m.coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); Finish(co); return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				switch (top.Current)
				{
					case WaitForSeconds w: co.waitUntil = Time.time + w.seconds - 1e-4f; return;
					case IEnumerator e: co.stack.Push(e); continue;
					case Coroutine c: co.waiting = c; return;
					default: co.waitUntil = 0; return;
				}
			}
		}

		static void Finish(Coroutine co) { co.done = true; co.owner.coroutines.Remove(co); }

		internal static void Invoke(MonoBehaviour m, string method, float time, float rate) => invokes.Add(new InvokeEntry { m = m, method = method, at = Time.time + time, rate = rate });
		internal static void CancelInvoke(MonoBehaviour m, string method) => invokes.RemoveAll(i => i.m == m && (method == null || i.method == method));
		internal static bool IsInvoking(MonoBehaviour m, string method) => invokes.Any(i => i.m == m && i.method == method);

		/// <summary>A component type by its class name (Unity 4's AddComponent(string)).</summary>
		public static Type FindType(string name, bool required = true)
		{
			if (types.TryGetValue(name, out var t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
				.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			if (t == null && required) throw new ArgumentException("No component type named " + name);
			if (t != null) types[name] = t;
			return t;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Grows by the simulated frame time passed to Time.Advance, not by wall-clock time as in
		/// Unity, so 30 steps of FrameTime add exactly one second however long the host takes.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float unscaledTime => realtimeSinceStartup;
		public static float timeSinceLevelLoad => time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Every frame lasts the fixed FrameTime that Engine.Step passes in, where Unity measures
		/// the real time since the last frame. deltaTime is that value times timeScale, e.g. 1/30
		/// at timeScale 0.5 gives about 0.0167.
		/// </summary>
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
		/// <summary>
		/// Also sets timeScale back to 1, which Unity leaves unchanged when a new scene loads.
		/// </summary>
		internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) => Write(message, LogType.Log);
		/// <summary>
		/// The context object is ignored here, while Unity uses it to link the console entry to
		/// that object.
		/// </summary>
		public static void Log(object message, Object context) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogException(Exception e) => Write(e.ToString(), LogType.Exception);
		/// <summary>
		/// Empty body: Unity draws the ray as a line in the Scene view, but nothing is drawn here.
		/// </summary>
		public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
		/// <summary>Where the log lines go (the host prints them).</summary>
		public static Action<string> Output = Console.WriteLine;
		static void Write(object message, LogType type)
		{
			string s = message?.ToString() ?? "Null";
			Output?.Invoke(type == LogType.Log ? s : type + ": " + s);
			Application.Logged(s, type == LogType.Log ? "" : Environment.StackTrace, type);
		}
	}
}
