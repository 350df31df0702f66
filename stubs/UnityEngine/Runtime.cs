// Stand-in for UnityEngine's runtime services: Time, Input, Screen, SystemInfo, Application,
// PlayerPrefs, Resources, Debug, yield instructions, WWW/WWWForm and GUI. Time advances by the
// frame loop's fixed step, never by the wall clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unity advances realtimeSinceStartup by wall-clock time even when timeScale is 0; this stub
	/// adds the unscaled frame step to it, like unscaledDeltaTime.
	/// </summary>
	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float timeScale = 1f;
		public static int frameCount;

		internal static void BeginFrame()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += Engine.FrameTime;
		}
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Menu, Home
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input as the host feeds it: keys pressed for one frame and touches phase by phase.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly Queue<HashSet<KeyCode>> keyFrames = new Queue<HashSet<KeyCode>>();
		static readonly Queue<Touch> touchFrames = new Queue<Touch>();
		static Touch? touch;
		public static Vector3 mousePosition;

		public static void PressKey(KeyCode key) { keyFrames.Enqueue(new HashSet<KeyCode> { key }); }
		/// <summary>Queues one touch: it begins at from and ends at to on the next frame.</summary>
		public static void QueueTouch(Vector2 from, Vector2 to)
		{
			touchFrames.Enqueue(new Touch { position = from, phase = TouchPhase.Began });
			touchFrames.Enqueue(new Touch { position = to, phase = TouchPhase.Ended });
		}

		internal static void BeginFrame()
		{
			down.Clear();
			if (keyFrames.Count > 0) down.UnionWith(keyFrames.Dequeue());
			touch = null;
			if (touchFrames.Count > 0)
			{
				touch = touchFrames.Dequeue();
				mousePosition = touch.Value.position;
			}
		}
		// Keys and touches last for their frame only.
		internal static void EndFrame()
		{
			down.Clear();
			touch = null;
		}
		internal static void Reset()
		{
			down.Clear();
			keyFrames.Clear();
			touchFrames.Clear();
			touch = null;
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Unity's GetKey stays true while a key is held, but here it matches GetKeyDown: a queued
		/// key counts for its one frame only.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and at most one touch exists; with no touch, reading touch.Value
		/// throws InvalidOperationException rather than Unity's out-of-range error.
		/// </summary>
		public static Touch GetTouch(int index) { return touch.Value; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 2048;
		/// <summary>
		/// Built from the machine and user names, not from a hardware id as on a Unity device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.gray;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

	public static class Application
	{
		public static int loadedLevel = -1;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Always false here, while Unity gives true when running inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return Engine.IsLoading; } }
		public static string loadedLevelName { get { return loadedLevel >= 0 ? Engine.sceneNames[loadedLevel] : ""; } }

		public static void LoadLevel(int index) { Engine.RequestLevel(index, null); }
		public static void LoadLevel(string name) { LoadLevel(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLevel(index, op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Engine.SceneIndex(name)); }
		/// <summary>
		/// Only prints the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("[Application] OpenURL " + url); }
		public static void Quit()
		{
			Engine.Print("[Application] Quit");
			Engine.quitRequested = true;
		}
	}

	/// <summary>Prefs kept in a file under Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					values = new Dictionary<string, string>();
					loadedFrom = FilePath;
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}

		static void Set(string key, string value)
		{
			string old;
			if (Values.TryGetValue(key, out old) && old == value) return;
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { if (Values.Count == 0) return; Values.Clear(); Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v; float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Reads Resources/&lt;path&gt;.xml or .txt beside the build output.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[Debug] " + message); }
		public static void LogError(object message) { Engine.Print("[Error] " + message); }
		/// <summary>
		/// Unity logs the full stack trace; this stub prints only the first frame, or an empty
		/// string when the exception was never thrown.
		/// </summary>
		public static void LogException(Exception e) { Engine.Print("[Exception] " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e)); }
		static string FirstFrame(Exception e)
		{
			string trace = e.StackTrace ?? "";
			int nl = trace.IndexOf('\n');
			return (nl > 0 ? trace.Substring(0, nl) : trace).Trim();
		}
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public class WWWForm
	{
		readonly MemoryStream body = new MemoryStream();
		public readonly List<string> fields = new List<string>();
		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			fields.Add(fieldName + ":" + fileName);
			body.Write(contents, 0, contents.Length);
		}
		/// <summary>
		/// Unity returns a multipart form body with boundaries and field headers; here it is only
		/// the raw bytes of every AddBinaryData call joined end to end, with field and file names
		/// kept apart in fields.
		/// </summary>
		public byte[] data { get { return body.ToArray(); } }
	}

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	/// <summary>What OnGUI drew this frame; the host shows it.</summary>
	public static class GUI
	{
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text) { labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
		/// <summary>
		/// Never reports a click, unlike Unity, which returns true on the frame the button is
		/// pressed; labels also ignore position and style.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}
}
