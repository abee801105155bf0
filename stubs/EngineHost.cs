// The host side of the engine stand-in; not a Unity class. It does what the Unity player does for the
// scripts: scenes registered as builder callbacks, the lifecycle messages, frames, input and settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static float time;
		internal static int pendingLoad = -1;
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool holding;

		public static IReadOnlyList<GameObject> Objects => objects;
		public static int SceneLoads { get; private set; }
		public static IReadOnlyList<Component> Components(GameObject go) => go.components;

		public static void Setup(int width, int height, RuntimePlatform platform, bool editor, bool debugBuild, string prefsFile)
		{
			Screen.width = width;
			Screen.height = height;
			Application.platform = platform;
			Application.isEditor = editor;
			Debug.isDebugBuild = debugBuild;
			PlayerPrefs.Open(prefsFile);
		}

		public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

		internal static int SceneIndex(string name) => scenes.First(s => s.Value.name == name).Key;

		public static void LoadScene(string name) => LoadScene(SceneIndex(name));

		/// <summary>Unloads all but the kept objects, builds the scene with the lifecycle held, then wakes it.</summary>
		public static void LoadScene(int index)
		{
			holding = true;
			SceneLoads++;
			foreach (var go in objects.ToArray())
				if (!go.transform.parent && !go.keep) Destroy(go);
			invokes.RemoveAll(i => !i.Item1);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			int first = objects.Count;
			scenes[index].build();
			holding = false;
			foreach (var go in objects.Skip(first).ToArray())
				if (!go.transform.parent) Refresh(go);
		}

		/// <summary>Destroys every object, kept ones too, and clears the input and timers.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
				if (!go.transform.parent) Destroy(go);
			invokes.Clear();
			Input.keys.Clear();
			Input.touches.Clear();
			Input.mouseUp = false;
			pendingLoad = -1;
			Time.timeScale = 1;
		}

		public static void Key(KeyCode key) => Input.keys.Add(key);
		public static void MouseUp() => Input.mouseUp = true;
		public static void MousePosition(Vector3 position) => Input.mousePosition = position;

		/// <summary>A finger stays down, as last set, until a frame has seen it end.</summary>
		public static void Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			Input.touches.RemoveAll(t => t.fingerId == fingerId);
			Input.touches.Add(new Touch { fingerId = fingerId, phase = phase, position = position });
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			var all = Behaviours();
			foreach (var b in all)
				if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in all)
				if (b.live && b.started) Call(b, "Update");
			// OnGUI runs once per frame here, after every Update. Unity calls it at least twice a
			// frame, for layout and repaint, and once more for each input event.
			foreach (var b in all)
				if (b.live && b.started) Call(b, "OnGUI");
			foreach (var i in invokes.Where(i => i.Item3 <= time).ToArray())
				if (invokes.Remove(i) && i.Item1) Call(i.Item1, i.Item2);

			Input.keys.Clear();
			Input.mouseUp = false;
			Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < Input.touches.Count; i++)
			{
				var t = Input.touches[i];
				t.phase = TouchPhase.Stationary;
				Input.touches[i] = t;
			}
			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				pendingLoad = -1;
				LoadScene(index);
			}
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();

		/// <summary>Runs Awake, OnEnable and OnDisable for what became, or stopped being, active and enabled.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b)) continue;
				if (!holding && !b.awoken && go.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				bool want = b.isEnabled && go.activeInHierarchy;
				if (want && !b.live && !holding && b.awoken)
				{
					b.live = true;
					Call(b, "OnEnable");
				}
				else if (!want && b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
			}
			foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void Destroy(GameObject go)
		{
			if (go.dying) return;
			var tree = Tree(go).ToList();
			foreach (var g in tree) g.dying = true;
			Refresh(go);
			go.transform.parent = null;
			foreach (var g in tree)
			{
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));

		/// <summary>Sends a message by name to one behaviour; like Unity, a failing script is logged and play goes on.</summary>
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			var m = Method(b.GetType(), name, arg == null ? 0 : 1) ?? (arg == null ? null : Method(b.GetType(), name, 0));
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		static MethodInfo Method(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out var found)) return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
			return methods[(type, name, argc)] = found;
		}

		/// <summary>
		/// Copies an object with its children and components. References inside the original point at the
		/// copy's counterparts; serialized plain classes and the listeners set on objects are copied, not
		/// shared, and listeners added at run time as lambdas are left out, as in Unity.
		/// </summary>
		internal static Object Clone(Object original)
		{
			var map = new Dictionary<Object, Object>();
			bool held = holding;
			holding = true;
			var copy = CopyTree(original as GameObject ?? ((Component)original).gameObject, map);
			// Only Behaviour components get their fields copied. Copies of any other component
			// keep default values, whereas Unity's Instantiate copies the serialized data of every
			// component.
			foreach (var pair in map)
				if (pair.Key is Behaviour) CopyFields(pair.Key, pair.Value, map);
			holding = held;
			Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : "")) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			foreach (var c in source.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var t in source.transform.children.ToArray())
				CopyTree(t.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>
		/// Every public instance field except delegates is copied, [NonSerialized] ones included,
		/// and no private fields are copied. Unity's Instantiate copies only serialized fields,
		/// which include private [SerializeField] fields and leave out [NonSerialized] ones.
		/// </summary>
		static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
		{
			for (var t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, Map(f.GetValue(source), map));
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o:
					return map.TryGetValue(o, out var mapped) ? mapped : o;
				case UnityEventBase e:
					var events = (UnityEventBase)Activator.CreateInstance(e.GetType());
					foreach (var d in e.calls)
						if (d.Target is Object target) events.calls.Add(Delegate.CreateDelegate(d.GetType(), Map(target, map), d.Method));
					return events;
				case Array a:
					var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Map(a.GetValue(i), map), i);
					return array;
				case object v when v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is string):
					var plain = Activator.CreateInstance(v.GetType(), true);
					CopyFields(v, plain, map);
					return plain;
				default:
					return value;
			}
		}
	}
}
