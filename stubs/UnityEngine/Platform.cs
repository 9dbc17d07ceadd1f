// Stand-in for Unity's platform services: Application, PlayerPrefs (kept in GAME_DATA_DIR), Screen,
// Input (keys the host presses), WWW/WWWForm (a real HTTP POST to an address on this machine; any
// other address ends at once with an error), and the immediate-mode GUI that the debug screens draw
// (labels and buttons go into a list that the host prints; a button returns true once when clicked).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Application
	{
		/// <summary>The folder for saves (GAME_DATA_DIR, default: the working directory).</summary>
		public static string DataDir => Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string d && d != "" ? d : Directory.GetCurrentDirectory();
		public static string persistentDataPath => DataDir;
		public static string dataPath => AppContext.BaseDirectory;
		/// <summary>From GAME_LANGUAGE (a SystemLanguage name; default Chinese).</summary>
		public static SystemLanguage systemLanguage => Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.Chinese;
		public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string loadedLevelName => "Battle";
		public static int targetFrameRate = 30;
		public static bool runInBackground;
		public static bool QuitRequested { get; private set; }
		public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		public static void CaptureScreenshot(string file) { }
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback callbacks;
		public static void RegisterLogCallback(LogCallback cb) { callbacks = cb; }
		internal static void Logged(string s, string trace, LogType type) => callbacks?.Invoke(s, trace, type);
	}

	/// <summary>Kept in PlayerPrefs.json in the data folder, written at every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;
		static Dictionary<string, string> Values
		{
			get
			{
				string f = Path.Combine(Application.DataDir, "PlayerPrefs.json");
				if (values == null || f != file)
				{
					file = f;
					values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
				}
				return values;
			}
		}
		static void Set(string key, string v) { Values[key] = v; Save(); }
		public static void Save() { Directory.CreateDirectory(Path.GetDirectoryName(file)); File.WriteAllText(file, JsonSerializer.Serialize(values)); }
		public static void SetInt(string key, int v) => Set(key, v.ToString());
		public static void SetFloat(string key, float v) => Set(key, v.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public static void SetString(string key, string v) => Set(key, v ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int d) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : d;
		public static float GetFloat(string key, float d = 0) => Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : d;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string d) => Values.TryGetValue(key, out var v) ? v : d;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		/// <summary>Forgets what was read, so the next call reads the folder again (a new start).</summary>
		public static void Reload() { values = null; }
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
	}

	public enum KeyCode { None, Space = 32, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, A = 97, D = 100, F = 102, Escape = 27 }

	public static class Input
	{
		static string keyDown;
		/// <summary>The host presses a key for one frame.</summary>
		public static void PressKey(string key) { keyDown = key; }
		internal static void EndFrame() { keyDown = null; }
		public static bool GetKeyDown(string key) => keyDown == key;
		public static bool GetKeyDown(KeyCode key) => keyDown != null && keyDown == ((char)(int)key).ToString();
		public static bool GetKeyUp(string key) => false;
		public static bool GetMouseButtonDown(int b) => false;
		public static bool GetMouseButton(int b) => false;
		public static Vector3 mousePosition;
		public static int touchCount => 0;
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
		public void AddField(string name, int value) => AddField(name, value.ToString());
	}

	/// <summary>A real HTTP POST of the form's fields, done at once, to an address on this machine only;
	/// any other address ends with an error and sends nothing, as on a device with no network.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url;
		public string text = "";
		public string error;
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text ?? "");
		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || !(uri.IsLoopback)) { error = "Could not resolve host: " + (uri?.Host ?? url); return; }
			try
			{
				HttpResponseMessage r = form == null ? client.GetAsync(uri).Result : client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).Result;
				text = r.Content.ReadAsStringAsync().Result;
				if (!r.IsSuccessStatusCode) error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}
		public void Dispose() { }
	}

	public class GUIStyle { }
	public class GUISkin { }
	public class GUIContent { public string text; public GUIContent(string t) { text = t; } }
	public class GUILayoutOption { internal GUILayoutOption() { } }

	public static class GUI
	{
		/// <summary>What the OnGUI screens drew in the last frame: ("label"|"button", text).</summary>
		public static List<(string kind, string text)> Drawn = new List<(string, string)>();
		static List<(string, string)> drawing = new List<(string, string)>();
		static string click;
		/// <summary>The host clicks a button by its label; it answers true once, in the next OnGUI pass.</summary>
		public static void Click(string label) { click = label; }
		internal static void BeginFrame() { drawing = new List<(string, string)>(); }
		internal static void EndFrame() { Drawn = drawing; }
		internal static void Label(string text) => drawing.Add(("label", text));
		internal static bool Button(string text)
		{
			drawing.Add(("button", text));
			if (click == null || click != text) return false;
			click = null;
			return true;
		}
		public static void Label(Rect r, string text) => Label(text);
		public static bool Button(Rect r, string text) => Button(text);
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] o) => GUI.Label(text);
		public static bool Button(string text, params GUILayoutOption[] o) => GUI.Button(text);
		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();
		public static GUILayoutOption MinWidth(float w) => new GUILayoutOption();
		public static GUILayoutOption MinHeight(float h) => new GUILayoutOption();
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void BeginHorizontal(string style, params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 p, params GUILayoutOption[] o) => p;
		public static void EndScrollView() { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}
}

namespace UnityEngine
{
	/// <summary>Serializes an object's public fields as JSON.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}
}
