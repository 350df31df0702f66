using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a Unity scene file holds: objects, their components and the references between them.
/// Popups, panels, labels and art are blank placeholders; Fill makes one for every field the
/// scripts leave empty, shared by field name, so each name stands for one object in the scene.
/// </summary>
public class SceneKit
{
	public readonly GameObject uiRoot;
	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	/// <summary>Field names that stand for an object already known under another name.</summary>
	public readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
	/// <summary>Placeholders that start shown; the others start hidden until the game shows them.</summary>
	public readonly HashSet<string> shown = new HashSet<string>();
	/// <summary>Placeholders that belong inside another placeholder.</summary>
	public readonly Dictionary<string, string> parents = new Dictionary<string, string>();

	public SceneKit()
	{
		uiRoot = new GameObject("UI Root");
		// As NGUI's UI Root: the screen is two units high, and the UI stands above the track, out of the way of its rays and triggers.
		uiRoot.transform.position = new Vector3(0f, 10000f, 0f);
		uiRoot.transform.localScale = Vector3.one * (2f / Screen.height);
	}

	public static GameObject Obj(string name, Transform parent, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	public static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.center = center;
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>A UI object under the root (or a parent) that the scene knows by name.</summary>
	public GameObject UI(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Obj(name, (parent ?? uiRoot).transform, active);
		named[name] = go;
		return go;
	}

	public UILabel Label(string name, GameObject parent = null, string text = "")
	{
		UILabel label = UI(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public void Name(string name, GameObject go) { named[name] = go; }

	public GameObject Get(string name)
	{
		string alias;
		if (aliases.TryGetValue(name, out alias)) name = alias;
		GameObject go;
		if (named.TryGetValue(name, out go)) return go;
		GameObject parent = null;
		string parentName;
		if (parents.TryGetValue(name, out parentName)) parent = Get(parentName);
		go = Obj(name, (parent ?? uiRoot).transform, parent != null || shown.Contains(name));
		named[name] = go;
		return go;
	}

	public T Get<T>(string name) where T : Component
	{
		GameObject go = Get(name);
		T c = go.GetComponent<T>();
		if (c == null) c = (T)go.AddComponent(typeof(T) == typeof(Collider) ? typeof(BoxCollider) : typeof(T));
		return c;
	}

	/// <summary>A button: a tap runs these methods in order, as the On Click list of a UIButton would.</summary>
	public UIButton Button(string name, params EventDelegate[] onClick)
	{
		GameObject go = Get(name);
		if (go.GetComponent<Collider>() == null) Box(go, new Vector3(100, 100, 1), Vector3.zero, true);
		UIButton b = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		b.onClick.AddRange(onClick);
		return b;
	}

	public static EventDelegate On(MonoBehaviour target, string method) { return new EventDelegate(target, method); }

	/// <summary>
	/// Fills the empty fields of every script in the scene: a script type with one instance in
	/// the scene is wired to it, an engine or NGUI component gets the placeholder of that field's
	/// name, assets get a blank asset.
	/// </summary>
	public void Fill()
	{
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		foreach (GameObject go in Engine.AllSceneObjects())
			scripts.AddRange(go.GetComponents<MonoBehaviour>());
		foreach (MonoBehaviour mb in scripts)
		{
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				if (t.Namespace != null || t.Name.StartsWith("UI") || t.Name.StartsWith("Tween") || t.Name.StartsWith("CC_") || t == typeof(AnimationEvents)) break;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(mb) != null) continue;
					object value = Make(f.FieldType, f.Name, scripts);
					if (value != null) f.SetValue(mb, value);
				}
			}
		}
	}

	object Make(Type type, string name, List<MonoBehaviour> scripts)
	{
		if (type == typeof(GameObject)) return Get(name);
		if (type == typeof(GUIStyle)) return new GUIStyle();
		if (type == typeof(AudioClip) || type == typeof(Material)) { UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type); asset.name = name; return asset; }
		if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(842, 893) { name = name };
		if (!typeof(Component).IsAssignableFrom(type)) return null;
		bool placeholder = type.Namespace == "UnityEngine" || typeof(UIWidget).IsAssignableFrom(type) || type == typeof(UICamera) || type == typeof(UIPanel) || type == typeof(UIWrapContent) || type == typeof(UICenterOnChild);
		if (placeholder)
		{
			GameObject go = Get(name);
			if (type == typeof(Transform)) return go.transform;
			Component c = go.GetComponent(type);
			return c ?? go.AddComponent(type == typeof(Collider) ? typeof(BoxCollider) : type);
		}
		MonoBehaviour found = null;
		foreach (MonoBehaviour mb in scripts)
			if (type.IsInstanceOfType(mb)) { if (found != null) return null; found = mb; }
		return found;
	}

	/// <summary>The one script of this type in the scene, shown or hidden.</summary>
	public static T Find<T>() where T : Component
	{
		foreach (GameObject go in Engine.AllSceneObjects())
		{
			T c = go.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	public static GameObject[] Children(GameObject parent, string prefix, int count, bool active)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = Obj(prefix + i, parent.transform, active);
		return list;
	}

	public static Transform[] Transforms(GameObject[] objects)
	{
		return Array.ConvertAll(objects, o => o.transform);
	}
}

/// <summary>
/// Stands for the animation clips the scene plays: while its object is shown, each clip event calls
/// its method on the object's scripts once its time (seconds since shown) has come.
/// </summary>
public class AnimationEvents : MonoBehaviour
{
	public float[] times = new float[0];
	public string[] methods = new string[0];
	float shownAt;
	int next;

	public static AnimationEvents On(GameObject go, params object[] timeThenMethod)
	{
		AnimationEvents clip = go.AddComponent<AnimationEvents>();
		clip.times = new float[timeThenMethod.Length / 2];
		clip.methods = new string[timeThenMethod.Length / 2];
		for (int i = 0; i < clip.times.Length; i++)
		{
			clip.times[i] = Convert.ToSingle(timeThenMethod[2 * i]);
			clip.methods[i] = (string)timeThenMethod[2 * i + 1];
		}
		return clip;
	}

	void OnEnable()
	{
		shownAt = Time.time;
		next = 0;
	}

	void Update()
	{
		// A clip stands still while its object's Animator is switched off.
		Animator animator = GetComponent<Animator>();
		if (animator != null && !animator.enabled) { shownAt += Time.deltaTime; return; }
		while (next < times.Length && Time.time - shownAt >= times[next]) SendMessage(methods[next++]);
	}
}
