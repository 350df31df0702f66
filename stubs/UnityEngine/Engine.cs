// Stand-in for the Unity player loop: keeps the scene's objects, runs the script lifecycle and
// messages by name, coroutines, Invoke, deferred Destroy, Instantiate and scene loading, one fixed
// frame at a time. The host program (player/) builds the scenes and calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		/// <summary>Scene names by build index; the host builds the scene of that name.</summary>
		public static string[] sceneNames = new string[0];
		public static Action<string> buildScene;
		/// <summary>Lines the device, the SDK stand-ins and Application print, kept for tests.</summary>
		public static List<string> log = new List<string>();
		public static bool quitRequested;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static bool building;
		static int pendingLevel = -1;
		static AsyncOperation pendingOperation;

		class InvokeEntry { public MonoBehaviour target; public string method; public float due; public float repeat; }

		public static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>The live objects of the scene, shown or hidden; assets are left out.</summary>
		public static IEnumerable<GameObject> AllSceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.isDestroyed && !go.IsPrefab) yield return go;
		}

		/// <summary>Marks a hierarchy as an asset: it takes no part in the scene until instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>Forgets every object and pending call, as a new run of the program starts with none.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Physics.Reset();
			Input.Reset();
			GUI.labels.Clear();
		}

		#region Lifecycle

		internal static void ComponentAdded(Component c)
		{
			if (c is Collider) colliders.Add((Collider)c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (!building && !c.gameObject.IsPrefab && c.gameObject.activeInHierarchy) Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.isDestroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabledField && !mb.onEnableCalled && mb.gameObject.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable", null);
				if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Call(mb, "OnDisable", null);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (building || go.IsPrefab) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectBehaviours(go, list);
			foreach (MonoBehaviour mb in list)
			{
				if (now) Activate(mb);
				else
				{
					Deactivate(mb);
					StopCoroutines(mb, null);
				}
			}
		}

		static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.isDestroyed) list.Add((MonoBehaviour)c);
			foreach (Transform t in go.transform.children.ToArray()) CollectBehaviours(t.gameObject, list);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || building || !mb.awoken || mb.isDestroyed || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabledField) Activate(mb);
			else Deactivate(mb);
		}

		#endregion

		#region Messages

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		public static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message on one script, as Unity does, with or without its argument.</summary>
		public static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				if (m.GetParameters().Length == 0) m.Invoke(mb, null);
				else m.Invoke(mb, new object[] { Convert(arg, m.GetParameters()[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null || type.IsInstanceOfType(arg)) return arg;
			if (arg is string && type != typeof(object)) return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
			return arg;
		}

		static void Fast(MonoBehaviour mb, string name)
		{
			if (mb.messages == null) mb.messages = new Dictionary<string, Action>();
			Action a;
			if (!mb.messages.TryGetValue(name, out a))
			{
				MethodInfo m = FindMethod(mb.GetType(), name);
				a = m != null && m.GetParameters().Length == 0 ? (Action)Delegate.CreateDelegate(typeof(Action), mb, m) : null;
				mb.messages[name] = a;
			}
			if (a == null) return;
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		/// <summary>
		/// Unity's SendMessage without options logs an error when no script on the object has the
		/// method, but this stub skips a missing receiver silently.
		/// </summary>
		internal static void SendMessage(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.isDestroyed) Call((MonoBehaviour)c, name, arg);
		}

		/// <summary>Sends a message to every script of every active scene object (the application messages).</summary>
		public static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.isDestroyed && mb.awoken && !mb.gameObject.IsPrefab && mb.gameObject.activeInHierarchy) Call(mb, name, arg);
		}

		#endregion

		#region Frame loop

		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunPendingStarts();
			// Unity runs FixedUpdate and its physics step as often as the fixed timestep fits the
			// time that passed, which can be zero or several times in one frame. This stub runs
			// both exactly once per frame while timeScale is above zero, and never while it is
			// zero.
			if (Time.timeScale > 0f)
			{
				ForEach("FixedUpdate");
				Physics.Step();
			}
			RunPendingStarts();
			ForEach("Update");
			RunInvokes();
			RunCoroutines(false);
			ForEach("LateUpdate");
			GUI.labels.Clear();
			// Unity calls OnGUI several times a frame, once per GUI event such as layout, repaint
			// or input. Here each started, enabled script gets a single call per frame.
			ForEach("OnGUI");
			RunCoroutines(true);
			RunDestroys();
			if (pendingLevel >= 0) LoadPendingLevel();
			Input.EndFrame();
		}

		static void RunPendingStarts()
		{
			while (pendingStart.Count > 0)
			{
				MonoBehaviour[] list = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour mb in list)
				{
					if (mb.isDestroyed || mb.started) continue;
					if (!mb.enabledField || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					Fast(mb, "Start");
					if (FindMethod(mb.GetType(), "Start") is MethodInfo m && m.ReturnType == typeof(IEnumerator))
						StartCoroutine(mb, (IEnumerator)m.Invoke(mb, null), "Start");
				}
			}
		}

		static void ForEach(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.enabledField && !mb.isDestroyed && mb.onEnableCalled) Fast(mb, message);
		}

		#endregion

		#region Invoke

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invokes.Exists(e => ReferenceEquals(e.target, target) && e.method == method);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.target == null) { invokes.Remove(e); continue; }
				if (Time.time < e.due) continue;
				if (e.repeat > 0f) e.due += e.repeat;
				else invokes.Remove(e);
				MethodInfo m = FindMethod(e.target.GetType(), e.method);
				if (m == null) continue;
				try { m.Invoke(e.target, null); }
				catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			}
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, owner) && (name == null || c.methodName == name)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		// Runs the coroutine until it yields something to wait for.
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner == null) { Finish(c); return; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(c); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitingFor = y;
				c.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				object w = c.waitingFor;
				bool ready;
				if (endOfFrame) ready = w is WaitForEndOfFrame;
				else if (w is WaitForEndOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.resumeTime;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = Time.frameCount >= c.resumeFrame;
				if (ready) Step(c);
			}
		}

		#endregion

		#region Destroy

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (Time.time < d.Value) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
				{
					List<MonoBehaviour> list = new List<MonoBehaviour>();
					CollectBehaviours(go, list);
					foreach (MonoBehaviour mb in list) Deactivate(mb);
				}
				if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
				go.transform.parentField = null;
				Kill(go, true);
				return;
			}
			Component c = (Component)obj;
			if (c is MonoBehaviour)
			{
				Deactivate((MonoBehaviour)c);
				if (((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy", null);
			}
			c.gameObject.components.Remove(c);
			Forget(c);
		}

		static void Kill(GameObject go, bool sendOnDestroy)
		{
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject, sendOnDestroy);
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (sendOnDestroy && mb != null && mb.awoken && !mb.isDestroyed) Call(mb, "OnDestroy", null);
				Forget(c);
			}
			go.isDestroyed = true;
			objects.Remove(go);
		}

		static void Forget(Component c)
		{
			c.isDestroyed = true;
			if (c is Collider) colliders.Remove((Collider)c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Remove(mb);
			pendingStart.Remove(mb);
			CancelInvoke(mb, null);
			StopCoroutines(mb, null);
		}

		#endregion

		#region Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			GameObject copy = CopyHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.lossyScale;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component && !(pair.Value is Transform)) Remap(pair.Value, map);
			List<Component> added = new List<Component>();
			foreach (Object o in map.Values) if (o is Component && !(o is Transform)) added.Add((Component)o);
			foreach (Component c in added)
			{
				if (c is Collider) colliders.Add((Collider)c);
				if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			}
			if (!building && copy.activeInHierarchy)
				foreach (Component c in added)
					if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Activate((MonoBehaviour)c);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeSelfField = source.activeSelfField;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) { t.parentField = parent; parent.children.Add(t); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.isDestroyed) continue;
				// MemberwiseClone copies every field, private and [NonSerialized] ones included.
				// Unity's Instantiate carries over only serialized fields and leaves the others at
				// their defaults.
				Component copy = (Component)c.ShallowCopy();
				copy.gameObject = go;
				copy.isDestroyed = false;
				copy.instanceID = new Object().instanceID;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) { mb.awoken = false; mb.started = false; mb.onEnableCalled = false; mb.messages = null; }
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CopyHierarchy(child.gameObject, t, map);
			return go;
		}

		// Points the copy's references to objects inside the copied hierarchy at their copies.
		static void Remap(object target, Dictionary<Object, Object> map)
		{
			for (Type type = target.GetType(); type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
			{
				if (type.Namespace == "UnityEngine" && (type == typeof(Behaviour) || type == typeof(MonoBehaviour))) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType.IsEnum) continue;
					f.SetValue(target, RemapValue(f.GetValue(target), map, 0));
				}
			}
		}

		static object RemapValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 4) return value;
			Object o = value as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : value; }
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array source = (Array)value;
				if (type.GetElementType().IsPrimitive || type.GetElementType() == typeof(string)) return source.Clone();
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(RemapValue(source.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (value is IList && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(RemapValue(item, map, depth + 1));
				return copy;
			}
			if (type.IsClass && type.IsSerializable && !(value is Delegate) && type.Assembly == typeof(Engine).Assembly && !(value is ArrayList))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, RemapValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}

		class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		#endregion

		#region Scenes

		internal static int SceneIndex(string name) { return Array.IndexOf(sceneNames, name); }

		internal static void RequestLevel(int index, AsyncOperation op)
		{
			if (index < 0 || index >= sceneNames.Length) { Debug.LogError("Level " + index + " couldn't be loaded"); return; }
			pendingLevel = index;
			pendingOperation = op;
		}

		internal static bool IsLoading { get { return pendingLevel >= 0; } }

		static void LoadPendingLevel()
		{
			int index = pendingLevel;
			AsyncOperation op = pendingOperation;
			pendingLevel = -1;
			pendingOperation = null;
			LoadLevelNow(index);
			if (op != null) op.isDone = true;
		}

		/// <summary>Unloads the scene (keeping DontDestroyOnLoad objects and assets) and builds scene index.</summary>
		public static void LoadLevelNow(int index)
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
				if (!go.isDestroyed && go.transform.parentField == null && !go.dontDestroyOnLoad) roots.Add(go);
			List<MonoBehaviour> dying = new List<MonoBehaviour>();
			foreach (GameObject go in roots) if (go.activeInHierarchy) CollectBehaviours(go, dying);
			foreach (MonoBehaviour mb in dying) Deactivate(mb);
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in roots) { CollectBehaviours(go, all); MarkDestroyed(go); }
			foreach (MonoBehaviour mb in all) if (mb.awoken) Call(mb, "OnDestroy", null);
			foreach (GameObject go in roots) Kill(go, false);
			destroys.RemoveAll(d => d.Key == null);

			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0f;
			int first = objects.Count;
			building = true;
			try { buildScene(sceneNames[index]); }
			finally { building = false; }
			List<GameObject> created = objects.GetRange(first, objects.Count - first);
			foreach (GameObject go in created)
			{
				if (go.isDestroyed || go.IsPrefab || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) Activate((MonoBehaviour)c);
			}
			Broadcast("OnLevelWasLoaded", index);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.isDestroyed = true;
			foreach (Component c in go.components) c.isDestroyed = true;
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		#endregion
	}
}
