// The start: does the engine's part for the game. It builds the scene's root object (BattleMain, or
// the component named on the command line for a debug screen), runs the frame loop and reads one
// command a line from standard input (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

public static class GameHost
{
	/// <summary>The layer of the tap colliders (NGUI's UI layer), which BattleMain's InputMask takes.</summary>
	public const int TapLayer = 5;
	public static PhpServer.StatsServer Server;
	public static GameObject Root;
	public static TextWriter Out = Console.Out;

	/// <summary>Starts the game as a fresh program would: a new scene, the game's static state as at
	/// launch, saves read again from GAME_DATA_DIR, the stats server pointed at this machine.</summary>
	public static void Start(string root = null)
	{
		Debug.Output = line => Out.WriteLine(line);
		Engine.Reset();
		ResetStatics(typeof(BattleMain).Assembly, typeof(Engine).Assembly);
		PlayerPrefs.Reload();
		Debug.Output = line => Out.WriteLine(line);
		string url = Environment.GetEnvironmentVariable("GAME_PHP_URL");
		if (string.IsNullOrEmpty(url))
		{
			if (Server == null) Server = PhpServer.StatsServer.Start();
			url = Server.Url;
		}
		PHPValue.IP = url;
		if (root == null)
		{
			Root = new GameObject("BattleMain");
			Root.SetActive(false);
			var main = (BattleMain)Root.AddComponent(typeof(BattleMain));
			main.InputMask = 1 << TapLayer;
			Root.SetActive(true);
		}
		else
		{
			Root = new GameObject(root, Engine.FindType(root));
			// A panel screen (Panel_IAD) is opened as GameUI.IniPanel opens a panel: handed a GameUI, then Open.
			if (Root.GetComponent(typeof(Panel)) is Panel panel)
			{
				panel.SetGameUI((GameUI)Root.AddComponent(typeof(GameUI)));
				panel.Open();
			}
		}
	}

	/// <summary>The static fields of the game and the stand-ins as they were at launch.</summary>
	static Dictionary<FieldInfo, object> launch;

	/// <summary>Static fields of the game's classes and of the stand-ins go back to their values at
	/// launch, as when the program starts again.</summary>
	static void ResetStatics(params Assembly[] assemblies)
	{
		var types = assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition).ToList();
		var fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (launch == null)
		{
			foreach (var t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			launch = fields.ToDictionary(f => f, f => Copy(f.GetValue(null), new Dictionary<object, object>(ReferenceEqualityComparer.Instance)));
			return;
		}
		foreach (var (f, v) in launch) f.SetValue(null, Copy(v, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)));
	}

	/// <summary>A deep copy of the game's and the stand-ins' objects, arrays and collections; other
	/// values are shared.</summary>
	static object Copy(object v, Dictionary<object, object> done)
	{
		if (v == null || v is string || v is Delegate || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
		if (done.TryGetValue(v, out var c)) return c;
		var t = v.GetType();
		bool own = t.Assembly == typeof(BattleMain).Assembly || t.Assembly == typeof(Engine).Assembly;
		if (!own && !t.IsArray && !(t.Namespace ?? "").StartsWith("System.Collections") && !(t.FullName ?? "").StartsWith("System.Random")) return v;
		if (v is Array a)
		{
			var na = (Array)a.Clone();
			done[v] = na;
			if (!t.GetElementType().IsPrimitive) for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), done), i);
			return na;
		}
		var copy = RuntimeHelpers.GetUninitializedObject(t);
		done[v] = copy;
		for (var bt = t; bt != null; bt = bt.BaseType)
			foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				f.SetValue(copy, Copy(f.GetValue(v), done));
		return copy;
	}

	/// <summary>Runs one command of the player; false on quit.</summary>
	public static bool Command(string line)
	{
		var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "quit": return false;
			case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "show": Out.Write(Show()); break;
			case "key": Input.PressKey(arg); Engine.Step(); break;
			case "tap": Tap(arg); Engine.Step(); break;
			case "click": Click(arg); Engine.Step(); break;
			case "type": Type(arg); Engine.Step(); break;
			default: Out.WriteLine("unknown command: " + parts[0]); break;
		}
		return true;
	}

	static void Tap(string arg)
	{
		var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		var pos = xy.Length == 2 ? new Vector2(xy[0], xy[1]) : new Vector2(Screen.width / 2f, Screen.height / 2f);
		UICamera.Hover(pos);
		FingerGestures.Tap(pos);
	}

	static bool Clickable(GameObject g) => g.activeInHierarchy && (g.GetComponent(typeof(UIButton)) != null || (g.GetComponent(typeof(Collider)) is Collider c && c.enabled));

	static void Click(string arg)
	{
		string name = arg; int n = 1;
		int sp = arg.LastIndexOf(' ');
		if (sp > 0 && int.TryParse(arg.Substring(sp + 1), out int k)) { name = arg.Substring(0, sp); n = k; }
		var found = Engine.AllObjects().Where(g => g.name == name && Clickable(g)).ToList();
		if (found.Count >= n)
		{
			UICamera.hoveredObject = found[n - 1];
			UICamera.Notify(found[n - 1], "OnClick", null);
		}
		else if (GUI.Drawn.Any(d => d.kind == "button" && d.text == name)) GUI.Click(name);
		else Out.WriteLine("no button " + arg);
	}

	static void Type(string arg)
	{
		int sp = arg.IndexOf(' ');
		string name = sp > 0 ? arg.Substring(0, sp) : arg, text = sp > 0 ? arg.Substring(sp + 1) : "";
		var go = Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy && (g.GetComponent(typeof(UIInput)) != null || g.GetComponent(typeof(UIScrollBar)) != null));
		if (go == null) { Out.WriteLine("no input " + name); return; }
		if (go.GetComponent(typeof(UIInput)) is UIInput input) input.value = text;
		else ((UIScrollBar)go.GetComponent(typeof(UIScrollBar))).value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>The screen as text: open panels, visible labels and sprites, active buttons, flying
	/// dragons, the OnGUI screen, and the sounds played since the last show.</summary>
	public static string Show()
	{
		var sb = new StringBuilder();
		var live = Engine.AllObjects().Where(g => g.activeInHierarchy).ToList();
		sb.AppendLine("== screen at " + Time.time.ToString("0.0") + " s ==");
		sb.AppendLine("panels: " + string.Join(", ", live.SelectMany(g => g.GetComponents(typeof(Panel))).Select(p => p.name)));
		foreach (var g in live)
		{
			if (g.GetComponent(typeof(UILabel)) is UILabel l && !string.IsNullOrEmpty(l.text)) sb.AppendLine("  label " + g.name + ": " + l.text);
			if (g.GetComponent(typeof(UISprite)) is UISprite s && !string.IsNullOrEmpty(s.spriteName)) sb.AppendLine("  sprite " + g.name + ": " + s.spriteName);
			if (g.GetComponent(typeof(UIProgressBar)) is UIProgressBar p) sb.AppendLine("  bar " + g.name + ": " + p.value.ToString("0.00"));
		}
		sb.AppendLine("buttons: " + string.Join(", ", live.Where(g => g.GetComponent(typeof(UIButton)) != null || g.GetComponent(typeof(Btn_Item)) != null).Select(g => g.name)));
		var dragons = live.Select(g => g.GetComponent(typeof(BattleMoster)) as BattleMoster).Where(m => m != null && m.state != BattleMoster.MosterState.Idle && m.BirdModel);
		foreach (var m in dragons) sb.AppendLine("  dragon " + m.BirdModel.name + " " + m.state + " at " + m.transform.localPosition);
		foreach (var d in GUI.Drawn) sb.AppendLine("  gui " + d.kind + ": " + d.text);
		sb.AppendLine("sounds: " + string.Join(", ", AudioSource.Played));
		AudioSource.Played.Clear();
		return sb.ToString();
	}

	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Start(args.Length > 0 ? args[0] : null);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Out.WriteLine("> " + line);
			if (!Command(line)) break;
		}
		Server?.Stop();
	}
}
