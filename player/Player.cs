/*
 * Drives one game session from text commands. The constructor resets shared state, points the
 * engine at the scenes in Scenes and loads the first one. Each Run call parses a line, acts on the
 * scene the way input would (a queued touch, a key press, or the messages NGUI or an animation
 * event sends to a named object) and then advances the engine a few frames. Look reads the scene
 * and Global back as text. StaticState records every writable static field on its first call and
 * writes copies back on later calls, so sessions in one process start alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// One run of the game: starts at the first splash scene and takes the typed commands a person
/// would give the device (see README). Each command answers with what it has to say.
/// </summary>
public class Player
{
	/// <summary>
	/// Set only by Quit and never cleared; once it is set, Frames stops early and Run refuses every
	/// command.
	/// </summary>
	public bool quit;

	public Player(string dataDir, int seed, bool offline)
	{
		// Statics go back to their starting values before the engine is reset, so nothing a
		// previous session left in Global or elsewhere carries into this one.
		StaticState.Restore();
		Engine.Reset();
		// Data goes under the given directory, made absolute and created if missing.
		Application.persistentDataPath = Path.GetFullPath(dataDir);
		Directory.CreateDirectory(Application.persistentDataPath);
		// A fixed seed makes UnityEngine.Random draws repeat from run to run.
		UnityEngine.Random.InitState(seed);
		Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		// The engine takes its scene list and builder from Scenes, so index 0 below is the first
		// entry of Scenes.names.
		Engine.sceneNames = Scenes.names;
		Engine.buildScene = Scenes.Build;
		Engine.LoadLevelNow(0);
	}

	public void Frames(int count)
	{
		// Stops before the count is reached once the game quits, either by the quit command or
		// because a frame set Engine.quitRequested.
		for (int i = 0; i < count && !quit; i++)
		{
			Engine.Frame();
			if (Engine.quitRequested) Quit();
		}
	}

	/// <summary>
	/// Rounds to the nearest whole frame, so a wait shorter than half a frame runs none.
	/// </summary>
	public void Wait(float seconds) { Frames((int)Math.Round(seconds / Engine.FrameTime)); }

	void Quit()
	{
		// Keeps OnApplicationQuit from being broadcast twice when both the command and the engine
		// ask to quit.
		if (quit) return;
		Engine.Broadcast("OnApplicationQuit", null);
		quit = true;
	}

	/// <summary>Runs one command line and returns what it prints (empty for most).</summary>
	public string Run(string line)
	{
		// Runs of spaces collapse into one separator, so 'click  UI Root' gives the same words as
		// 'click UI Root'. Tabs inside the line are not separators.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # print nothing, even after the game has quit.
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		if (quit) return "error: the game has quit";
		try
		{
			// Only the command word is lower-cased. Object and method names in the arguments keep
			// their case because Find compares names exactly.
			return Command(words[0].ToLowerInvariant(), words.Skip(1).ToArray());
		}
		catch (FormatException)
		{
			// Only FormatException is caught: a missing argument from Arg, text that is not a
			// number, or a word other than on or off. Other exceptions propagate to the caller.
			return "error: bad argument in '" + line.Trim() + "'";
		}
	}

	string Command(string name, string[] args)
	{
		switch (name)
		{
		case "wait":
			Wait(float.Parse(Arg(args, 0), CultureInfo.InvariantCulture));
			return "";
		case "frames":
			Frames(int.Parse(Arg(args, 0), CultureInfo.InvariantCulture));
			return "";
		case "key":
			KeyCode key;
			// Key names match KeyCode members ignoring case, so 'space' finds KeyCode.Space.
			if (!Enum.TryParse(Arg(args, 0), true, out key)) return "error: unknown key '" + Arg(args, 0) + "'";
			Input.PressKey(key);
			Frames(1);
			return "";
		case "tap":
			Touch(Vector2.zero);
			return "";
		case "swipe":
			// Each swipe runs 300 screen units from the centre. Screen y grows upward, so up is
			// +300 in y.
			Dictionary<string, Vector2> directions = new Dictionary<string, Vector2> {
				{ "up", new Vector2(0, 300) }, { "down", new Vector2(0, -300) }, { "left", new Vector2(-300, 0) }, { "right", new Vector2(300, 0) } };
			Vector2 delta;
			if (!directions.TryGetValue(Arg(args, 0).ToLowerInvariant(), out delta)) return "error: swipe up, down, left or right";
			Touch(delta);
			return "";
		case "click":
			// The arguments are joined back with single spaces so names containing spaces, such as
			// UI Root, can be clicked.
			return Click(string.Join(" ", args));
		case "drag":
			return Drag(args);
		case "call":
			return Call(args);
		case "net":
			// Only flips reachability and runs no frame, so scripts first see the change on the
			// next command that advances time.
			Application.internetReachability = OnOff(args) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			return "";
		case "focus":
			// Focus and pause are broadcast with the new state, then one frame runs.
			Engine.Broadcast("OnApplicationFocus", OnOff(args));
			Frames(1);
			return "";
		case "pause":
			Engine.Broadcast("OnApplicationPause", OnOff(args));
			Frames(1);
			return "";
		case "quit":
			Quit();
			return "";
		case "look":
			return Look();
		default:
			return "error: unknown command '" + name + "'";
		}
	}

	static string Arg(string[] args, int i)
	{
		// A missing argument becomes a FormatException so that Run answers with the bad-argument
		// message instead of an index error.
		if (i >= args.Length) throw new FormatException();
		return args[i];
	}

	static bool OnOff(string[] args)
	{
		string v = Arg(args, 0).ToLowerInvariant();
		// Accepts on or off in any case; anything else is a bad argument.
		if (v != "on" && v != "off") throw new FormatException();
		return v == "on";
	}

	void Touch(Vector2 delta)
	{
		// Touches start at the screen centre and end at the centre plus delta, so a tap is a
		// zero-length touch there.
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.QueueTouch(centre, new Vector2(centre.x + delta.x, centre.y + delta.y));
		Frames(2);
	}

	/// <summary>
	/// Returns the first active object with exactly this name, in AllSceneObjects order. With
	/// activeOnly false it falls back to the first inactive match, which lets Call reach hidden
	/// objects while Click and Drag cannot.
	/// </summary>
	static GameObject Find(string name, bool activeOnly)
	{
		GameObject hidden = null;
		foreach (GameObject go in Engine.AllSceneObjects())
		{
			if (go.name != name) continue;
			if (go.activeInHierarchy) return go;
			if (hidden == null) hidden = go;
		}
		return activeOnly ? null : hidden;
	}

	// NGUI's camera sends a tap to the object under it when its collider is on.
	string Click(string name)
	{
		GameObject go = Find(name, true);
		if (go == null) return "error: nothing named '" + name + "' is on screen";
		Collider c = go.GetComponent<Collider>();
		// An object with no collider at all still gets the messages; only a collider that exists
		// and is disabled blocks the tap.
		if (c != null && !c.enabled) return "error: '" + name + "' does not take taps now";
		// OnClick reaches NGUI handlers such as UIButton and UIPlayTween, and OnMouseDown reaches
		// scripts using Unity's mouse events.
		go.SendMessage("OnClick");
		go.SendMessage("OnMouseDown");
		Frames(1);
		return "";
	}

	string Drag(string[] args)
	{
		GameObject go = Find(Arg(args, 0), true);
		if (go == null) return "error: nothing named '" + args[0] + "' is on screen";
		// The offsets are parsed only after the name is found, so an unknown name reports that
		// rather than a bad argument.
		float dx = float.Parse(Arg(args, 1), CultureInfo.InvariantCulture), dy = float.Parse(Arg(args, 2), CultureInfo.InvariantCulture);
		go.SendMessage("OnDragStart");
		// The move happens between the start and end messages, so OnDragEnd sees the new local
		// position. For example, dx 0 and dy -50 moves the object 50 units down in its parent.
		go.transform.localPosition = go.transform.localPosition + new Vector3(dx, dy, 0);
		go.SendMessage("OnDragEnd");
		Frames(1);
		return "";
	}

	// What an animation event does: calls the method, public or not, on the object's scripts.
	string Call(string[] args)
	{
		// Unlike Click, a hidden object is accepted.
		GameObject go = Find(Arg(args, 0), false);
		if (go == null) return "error: nothing named '" + args[0] + "'";
		string method = Arg(args, 1);
		string arg = args.Length > 2 ? args[2] : null;
		bool called = false;
		// Every script on the object that has the method is called, not only the first; the
		// command fails only if none has it.
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = Engine.FindMethod(mb.GetType(), method);
			if (m == null) continue;
			// A method with parameters gets the optional third word, converted with invariant
			// culture to the type of its first parameter, so '1.5' arrives as 1.5f for a float
			// parameter.
			object[] values = m.GetParameters().Length == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			object result = m.Invoke(mb, values);
			// A method that returns IEnumerator is started as a coroutine on the same script.
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			called = true;
		}
		if (!called) return "error: '" + args[0] + "' has no method " + method;
		// The frame runs only after at least one call succeeded.
		Frames(1);
		return "";
	}

	// The active panels, popups and buttons, as parent/child; long rows of cars and chips are left out.
	static void Shown(Transform parent, string path, List<string> shown)
	{
		// When the parent is a paged grid with a centred page, only that page is listed, so the
		// car-select grid shows one page instead of all six.
		UICenterOnChild pages = parent.GetComponent<UICenterOnChild>();
		foreach (Transform t in parent)
		{
			// Inactive children, labels and *_tag markers are skipped together with everything
			// below them; labels appear separately in Look's label lines.
			if (!t.gameObject.activeSelf || t.GetComponent<UILabel>() != null || t.name.EndsWith("_tag")) continue;
			if (pages != null && pages.centeredObject != null && pages.centeredObject != t.gameObject) continue;
			shown.Add(path + t.name);
			// A child with 20 or more children is listed but not opened, which keeps the 24 hud_
			// entries or the 76 free chips out of the output.
			if (t.childCount < 20) Shown(t, path + t.name + "/", shown);
		}
	}

	public string Look()
	{
		StringBuilder b = new StringBuilder();
		// A Time.timeScale of 0 is reported as paused.
		b.AppendLine("scene: " + Application.loadedLevelName + "  state: " + (Global.CurrentSateId != null ? Global.CurrentSateId.ID.ToString() : "none") + (Time.timeScale == 0f ? "  (paused)" : ""));
		GameObject root = Find("UI Root", true);
		if (root != null)
		{
			List<string> shown = new List<string>();
			Shown(root.transform, "", shown);
			b.AppendLine("shown: " + string.Join(", ", shown));
		}
		GameObject grid = Find("Grid", true);
		if (grid != null && grid.GetComponent<UICenterOnChild>().centeredObject != null)
			b.AppendLine("page: " + grid.GetComponent<UICenterOnChild>().centeredObject.name + " (index " + grid.GetComponent<UICenterOnChild>().index + ")");
		foreach (GameObject go in Engine.AllSceneObjects())
		{
			// Each shown hud_N object names car N: 'hud_12' gives index 12, which is looked up in
			// Global.carName and Global.unlockedCars.
			if (go.name.StartsWith("hud_") && go.activeInHierarchy) b.AppendLine("car shown: " + go.name.Substring(4) + " " + Global.carName[int.Parse(go.name.Substring(4))] + (Global.unlockedCars[int.Parse(go.name.Substring(4))] ? " (unlocked)" : " (locked)"));
			UILabel label = go.GetComponent<UILabel>();
			// Line breaks inside a label print as ' / ' so each label stays on one output line.
			if (label != null && label.enabled && go.activeInHierarchy && label.text != "") b.AppendLine("label " + go.name + ": " + label.text.Replace("\n", " / "));
		}
		foreach (string text in GUI.labels) b.AppendLine("gui: " + text);
		GameObject player = Find("Player", true);
		if (player != null)
		{
			GridLoader track = player.GetComponent<PlayerScript>().gridLoader;
			b.AppendLine("player: " + player.transform.position + "  car: " + Global.playerCarID + " " + Global.carName[Global.playerCarID] + "  city: " + track.cityID + "  weather: " + track.weather.weatherID);
			List<string> near = new List<string>();
			// An AI object counts as near when its z is within 2.5 of the car's, whatever its x.
			foreach (GameObject ai in GameObject.FindGameObjectsWithTag("AI"))
				if (Math.Abs(ai.transform.position.z - player.transform.position.z) < 2.5f) near.Add(ai.name.Replace("(Clone)", "") + " " + ai.transform.position);
			if (near.Count > 0) b.AppendLine("traffic: " + string.Join(", ", near));
			// What stands on the car's row and the two rows ahead of it.
			List<string> ahead = new List<string>();
			// Rows are whole z values. A car at z 3.4 gives row 3, and the test z > 2.5 and z <
			// 5.5 then takes rows 3, 4 and 5, limited to |x| of at most 5.
			float row = (float)Math.Round(player.transform.position.z);
			Dictionary<string, string> kinds = new Dictionary<string, string> {
				{ "StaticObject", "obstacle" }, { "Water", "water" }, { "FloatingObject", "pod" }, { "StaticWaterObject", "pod" }, { "Chips", "chip" } };
			// Each tag maps to the word printed; both pod tags print as pod.
			foreach (KeyValuePair<string, string> kind in kinds)
				foreach (GameObject go in GameObject.FindGameObjectsWithTag(kind.Key))
				{
					Vector3 p = go.transform.position;
					if (p.z > row - 0.5f && p.z < row + 2.5f && Math.Abs(p.x) <= 5f) ahead.Add(kind.Value + " " + go.name.Replace("(Clone)", "") + " " + p);
				}
			if (ahead.Count > 0) b.AppendLine("ahead: " + string.Join(", ", ahead));
		}
		// Append rather than AppendLine, so the reply has no trailing newline; Program adds one
		// when it prints.
		b.Append("moves: " + Global.currentMoves + "  best: " + Global.totalMove + "  chips: " + Global.totalChips + "  sound: " + (Global.isSoundOn ? "on" : "off") + "  music: " + (Global.isMusicOn ? "on" : "off"));
		return b.ToString();
	}
}

/// <summary>
/// A new run of the program starts with every static as its initializer left it; this keeps that
/// first state and puts it back when another run starts in the same process (the tests).
/// </summary>
public static class StaticState
{
	/// <summary>
	/// Pairs of a field and a private copy of its starting value; null until the first Restore.
	/// </summary>
	static List<KeyValuePair<FieldInfo, object>> saved;

	public static void Restore()
	{
		// The first call only records. The statics then still hold their initial values, so
		// nothing needs writing back.
		if (saved == null)
		{
			saved = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type type in typeof(Global).Assembly.GetTypes())
			{
				if (type.ContainsGenericParameters) continue;
				// Running each class constructor first makes the recorded values the initializers'
				// values, not the defaults of a type no code has touched yet.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				// Constants and readonly statics are left out. Every other static, public or not,
				// of every non-generic type in Global's assembly is recorded.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) saved.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
			return;
		}
		// Each restore writes a fresh copy, so the saved value stays as first recorded however the
		// session changes the restored one.
		foreach (KeyValuePair<FieldInfo, object> kv in saved) kv.Key.SetValue(null, Copy(kv.Value));
	}

	/// <summary>
	/// Arrays are cloned shallowly, and generic lists and dictionaries are rebuilt from their
	/// contents through the constructor that takes a collection. Any other value, including other
	/// reference types, is shared as it is.
	/// </summary>
	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is IList && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		if (value is IDictionary && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}
}
