// Stand-in for the iTween tweening library: MoveTo, RotateTo, ValueTo and ColorTo tweens run by the frame loop, plus Stop, Pause, Resume, SetNewSpeed and PutOnPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>One running tween is one iTween component on the tweened GameObject, advanced in Update by
/// Time.deltaTime (or the unscaled frame time with "ignoretimescale"). Keys of the hash are matched
/// without regard to case. Callbacks are sent by name with SendMessage; a looping tween sends
/// "oncomplete" at the end of every leg, a non-looping one once, after which the component goes.
/// Its state is kept in private fields, so Instantiate copies none of it (a copy removes itself).</summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }
	public enum NamedValueColor { _Color, _SpecColor, _Emission, _ReflectColor }

	string type;                         // "move", "rotate", "value" or "color"
	Dictionary<string, object> args;
	object from, to;
	Vector3[] path;
	Renderer[] renderers;
	Color[] colorsFrom;
	string colorName;
	EaseType ease;
	LoopType loop;
	float delay, duration, elapsed, rate = 1;
	bool begun, stopped, paused, reverse, local, unscaled, intValues, floatReceiver;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		if (args == null || args.Length % 2 != 0) { Debug.LogError("iTween.Hash needs key and value pairs"); return h; }
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);
	public static void ColorTo(GameObject target, Hashtable args) => Launch(target, "color", args);

	/// <summary>Ends every tween of the object at once, without "oncomplete".</summary>
	public static void Stop(GameObject target) { foreach (var t in Running(target)) t.Kill(); }
	/// <summary>Ends the object's tweens of one type ("move", "rotate", "value", "color"; "moveto" etc. also match).</summary>
	public static void Stop(GameObject target, string type)
	{
		foreach (var t in Running(target))
			if (type != null && type.ToLowerInvariant().StartsWith(t.type)) t.Kill();
	}
	public static void Pause(GameObject target) { foreach (var t in Running(target)) t.paused = true; }
	public static void Resume(GameObject target) { foreach (var t in Running(target)) t.paused = false; }

	/// <summary>Multiplies the pace of the object's running tweens by the factor (0.5 halves it, 2
	/// doubles it); the progress made so far is kept.</summary>
	public static void SetNewSpeed(GameObject target, float factor)
	{
		if (factor <= 0) return;
		foreach (var t in Running(target)) t.rate *= factor;
	}

	/// <summary>Places the object at the fraction (0 to 1) of the length of the polyline through the
	/// path's positions.</summary>
	public static void PutOnPath(GameObject target, Transform[] path, float percent) { if (target) PutOnPath(target.transform, path, percent); }
	public static void PutOnPath(Transform target, Transform[] path, float percent)
	{
		if (!target || path == null) return;
		var points = path.Where(p => p).Select(p => p.position).ToArray();
		if (points.Length > 0) target.position = OnPath(points, percent);
	}

	/// <summary>Editor gizmo only: draws nothing.</summary>
	public static void DrawPath(Transform[] path, Color color) { }

	static IEnumerable<iTween> Running(GameObject go) =>
		go ? go.GetComponents<iTween>().Where(t => !t.stopped && t.args != null).ToList() : Enumerable.Empty<iTween>();

	static void Launch(GameObject go, string type, Hashtable hash)
	{
		if (!go || hash == null) return;
		var a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in hash) if (e.Key != null) a[e.Key.ToString()] = e.Value;
		// A new tween replaces the object's running one of the same type; value tweens only one
		// that feeds the same "onupdate", so several values can run side by side.
		foreach (var old in Running(go))
			if (old.type == type && (type != "value" || Equals(old.Get("onupdate"), a.TryGetValue("onupdate", out var u) ? u : null))) old.Kill();
		var t = (iTween)go.AddComponent(typeof(iTween));
		t.type = type;
		t.args = a;
		t.ease = ParseEnum(t.Get("easetype"), EaseType.easeOutExpo);
		t.loop = ParseEnum(t.Get("looptype"), LoopType.none);
		t.local = t.Get("islocal") is bool b && b;
		t.unscaled = t.Get("ignoretimescale") is bool i && i;
		t.delay = Num(t.Get("delay"), 0);
		if (t.delay <= 0) t.Begin();
	}

	object Get(string key) => args != null && args.TryGetValue(key, out var v) ? v : null;

	static T ParseEnum<T>(object v, T fallback) where T : struct
	{
		if (v is T e) return e;
		if (v is string s && Enum.TryParse(s, true, out T p)) return p;
		if (v is int n) return (T)Enum.ToObject(typeof(T), n);
		return fallback;
	}

	static float Num(object v, float fallback) => v is IConvertible c && !(v is string) ? Convert.ToSingle(c) : fallback;
	static bool IsInt(object v) => v is int || v is long || v is short || v is byte;

	/// <summary>Reads the start values (now, or once the delay is over) and works out the duration.</summary>
	void Begin()
	{
		begun = true;
		var tr = transform;
		float distance = 0;
		switch (type)
		{
			case "move":
			{
				Vector3 cur = local ? tr.localPosition : tr.position;
				from = cur;
				if (Get("path") is Vector3[] p && p.Length > 0)
				{
					path = new[] { cur }.Concat(p).ToArray();
					to = p[p.Length - 1];
					distance = PathLength(path);
				}
				else
				{
					to = Get("position") is Vector3 v ? v : cur;
					distance = Vector3.Distance(cur, (Vector3)to);
				}
				break;
			}
			case "rotate":
			{
				Vector3 cur = local ? tr.localEulerAngles : tr.eulerAngles;
				from = cur;
				to = Get("rotation") is Vector3 v ? v : cur;
				distance = Vector3.Distance(cur, (Vector3)to);
				break;
			}
			case "color":
			{
				var named = Get("namedcolorvalue");
				colorName = named == null ? "_Color" : named.ToString();
				renderers = GetComponentsInChildren<Renderer>();
				colorsFrom = renderers.Select(r => r.material.GetColor(colorName)).ToArray();
				from = colorsFrom.Length > 0 ? colorsFrom[0] : Color.white;
				to = Get("color") is Color c ? c : from;
				break;
			}
			default:
			{
				intValues = IsInt(Get("from")) && IsInt(Get("to"));
				if (intValues) floatReceiver = TakesFloat(Get("onupdatetarget") as GameObject ?? gameObject, Get("onupdate") as string);
				from = Num(Get("from"), 0);
				to = Num(Get("to"), (float)from);
				distance = Math.Abs((float)to - (float)from);
				break;
			}
		}
		float speed = Num(Get("speed"), 0);
		duration = speed > 0 && type != "color" ? distance / speed : Num(Get("time"), 1);
	}

	/// <summary>True when the receiver of the "onupdate" message takes a float: int from/to values
	/// then go to it as floats, so a fade from 1 to 0 is smooth; any other receiver gets ints.</summary>
	static bool TakesFloat(GameObject go, string method)
	{
		if (!go || string.IsNullOrEmpty(method)) return false;
		foreach (var c in go.GetComponents<MonoBehaviour>())
			for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length == 1)
					{
						var p = m.GetParameters()[0].ParameterType;
						return p == typeof(float) || p == typeof(double);
					}
		return false;
	}

	void Update()
	{
		if (stopped) return;
		if (args == null) { Kill(); return; }
		if (paused) return;
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!begun)
		{
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
			Begin();
		}
		elapsed += dt * rate;
		if (elapsed < duration) { Apply(elapsed / duration); return; }
		Apply(1);
		if (stopped) return;
		var target = Get("oncompletetarget") as GameObject ?? gameObject;
		if (loop == LoopType.none)
		{
			Kill();
			Send(target, Get("oncomplete") as string, Get("oncompleteparams"));
			return;
		}
		elapsed = 0;
		if (loop == LoopType.pingPong) reverse = !reverse;
		Send(target, Get("oncomplete") as string, Get("oncompleteparams"));
	}

	void Apply(float p)
	{
		float e = Ease(ease, reverse ? 1 - p : p);
		var tr = transform;
		switch (type)
		{
			case "move":
			{
				Vector3 v = path != null ? OnPath(path, e) : (Vector3)from + ((Vector3)to - (Vector3)from) * e;
				if (local) tr.localPosition = v; else tr.position = v;
				break;
			}
			case "rotate":
			{
				Vector3 v = (Vector3)from + ((Vector3)to - (Vector3)from) * e;
				if (local) tr.localEulerAngles = v; else tr.eulerAngles = v;
				break;
			}
			case "color":
				for (int i = 0; i < renderers.Length; i++)
					if (renderers[i]) renderers[i].material.SetColor(colorName, colorsFrom[i] + ((Color)to - colorsFrom[i]) * e);
				break;
			default:
			{
				float f = (float)from + ((float)to - (float)from) * e;
				object value = intValues && !floatReceiver ? Mathf.RoundToInt(f) : (object)f;
				Send(Get("onupdatetarget") as GameObject ?? gameObject, Get("onupdate") as string, value);
				return;
			}
		}
		if (Get("onupdate") is string u) Send(Get("onupdatetarget") as GameObject ?? gameObject, u, Get("onupdateparams"));
	}

	static void Send(GameObject go, string method, object value)
	{
		if (go && !string.IsNullOrEmpty(method)) go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	void Kill()
	{
		stopped = true;
		Destroy(this);
	}

	/// <summary>A deactivated or destroyed object ends its tweens.</summary>
	void OnDisable() { if (!stopped) Kill(); }

	static float PathLength(Vector3[] points)
	{
		float d = 0;
		for (int i = 1; i < points.Length; i++) d += Vector3.Distance(points[i - 1], points[i]);
		return d;
	}

	static Vector3 OnPath(Vector3[] points, float percent)
	{
		float d = Mathf.Clamp01(percent) * PathLength(points);
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (d <= seg) return seg > 0 ? points[i - 1] + (points[i] - points[i - 1]) * (d / seg) : points[i];
			d -= seg;
		}
		return points[points.Length - 1];
	}

	/// <summary>The eased fraction: linear, the power, sine, expo, circ, back and bounce families in
	/// their In, Out and InOut forms; elastic, spring and punch use the out-quad curve.</summary>
	static float Ease(EaseType type, float t)
	{
		if (type == EaseType.linear) return t;
		string n = type.ToString();
		Func<float, float> f;
		if (n.EndsWith("Quad")) f = x => x * x;
		else if (n.EndsWith("Cubic")) f = x => x * x * x;
		else if (n.EndsWith("Quart")) f = x => x * x * x * x;
		else if (n.EndsWith("Quint")) f = x => x * x * x * x * x;
		else if (n.EndsWith("Sine")) f = x => 1 - Mathf.Cos(x * Mathf.PI / 2);
		else if (n.EndsWith("Expo")) f = x => x <= 0 ? 0 : Mathf.Pow(2, 10 * (x - 1));
		else if (n.EndsWith("Circ")) f = x => 1 - Mathf.Sqrt(Math.Max(0, 1 - x * x));
		else if (n.EndsWith("Back")) f = x => x * x * (2.70158f * x - 1.70158f);
		else if (n.EndsWith("Bounce")) f = x => 1 - BounceOut(1 - x);
		else f = x => x * x;
		if (n.StartsWith("easeInOut")) return t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
		if (n.StartsWith("easeIn")) return f(t);
		return 1 - f(1 - t);
	}

	static float BounceOut(float x)
	{
		if (x < 1 / 2.75f) return 7.5625f * x * x;
		if (x < 2 / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
		if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
		x -= 2.625f / 2.75f;
		return 7.5625f * x * x + 0.984375f;
	}
}
