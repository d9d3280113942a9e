// Stand-in for the Unity engine (UnityEngine): the object model, lifecycle, frame loop, time,
// input, logging, PlayerPrefs, JsonUtility, Resources and the plain data components the game's
// scripts use. Unity itself is not rebuilt; this runs the scripts' own code in a console host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get => _name; set => _name = value; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0f)
		{
			if (t > 0f) { PlayerLoop.Later(t, () => Destroy(obj)); return; }
			// Destruction happens at once here, in the middle of the frame, so the object reads as
			// null straight after the call. Unity defers destruction to the end of the current
			// frame.
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.go?.RemoveComponent(c);
			else if (obj is not null) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// The root of the target's hierarchy is marked to survive. Unity applies
			// DontDestroyOnLoad only to root objects and warns when given a child.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var copy = go.CloneTree(null, map);
			copy.name = go.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			copy.WakeTree();
			return original is GameObject ? copy : (Object)map[original];
		}

		/// <summary>
		/// Every instance field down to Component is copied, private and non-serialized fields
		/// included. Unity's Instantiate copies only serialized fields and leaves the others as a
		/// fresh instance has them.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList list when v.GetType().IsGenericType:
					var l = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in list) l.Add(CopyValue(e, map));
					return l;
			}
			var type = v.GetType();
			if (type.IsClass && type != typeof(string) && type.IsSerializable && !(v is Delegate))
			{
				var c = Activator.CreateInstance(type, true);
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, CopyValue(f.GetValue(v), map));
				return c;
			}
			return v;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			PlayerLoop.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, active = true;
		internal int scene;
		readonly Transform _transform;
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			_transform = new RectTransform { go = this };
			components.Add(_transform);
			scene = PlayerLoop.buildingScene;
			PlayerLoop.objects.Add(this);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Propagate(activeInHierarchy);
		}

		internal void Propagate(bool now)
		{
			foreach (var b in components.OfType<Behaviour>().ToList())
			{
				if (now) b.Wake();
				else b.Disable();
			}
			foreach (var child in transform.children.ToList())
				if (child.gameObject.active) child.gameObject.Propagate(now);
		}

		internal void WakeTree()
		{
			if (activeInHierarchy) Propagate(true);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			c.OnAdded();
			if (c is Behaviour b && activeInHierarchy) b.Wake();
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b && activeInHierarchy) b.Disable();
			c.destroyed = true;
			components.Remove(c);
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree();
			if (activeInHierarchy)
				foreach (var b in components.OfType<Behaviour>()) b.Disable();
			foreach (var c in components) c.destroyed = true;
			destroyed = true;
			transform.SetParent(null, false);
			PlayerLoop.objects.Remove(this);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name) { tag = tag, active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in transform.children.ToList()) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(components.OfType<T>());
			foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string method, object value = null)
		{
			// A message that no method receives is ignored without a word here. Unity's
			// SendMessage logs an error by default when nothing receives it.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Send(method, value);
		}

		static IEnumerable<GameObject> Live => PlayerLoop.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
		/// <summary>
		/// This matches the object's name only, so a path with slashes finds nothing. Unity's Find
		/// also resolves such paths through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Live.FirstOrDefault(g => g.name == name);
		/// <summary>
		/// An unknown tag finds nothing and gives null here. Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		internal GameObject go;
		internal virtual void OnAdded() { }
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go?.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awake, started;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (!awake || go == null || !go.activeInHierarchy) return;
				// Turning enabled off stops this behaviour's coroutines here. In Unity, disabling
				// a MonoBehaviour leaves its coroutines running, and only deactivating its
				// GameObject or destroying it stops them.
				if (value) Send("OnEnable"); else { StopAll(); Send("OnDisable"); }
			}
		}
		public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;

		internal void Wake()
		{
			if (!awake) { awake = true; Send("Awake"); }
			if (_enabled && !destroyed && go.activeInHierarchy) Send("OnEnable");
		}

		/// <summary>Stops its coroutines and sends OnDisable, if it is enabled and awake.</summary>
		internal void Disable()
		{
			if (_enabled && awake) { StopAll(); Send("OnDisable"); }
		}

		internal virtual void StopAll() { }

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal object Send(string name, object arg = null)
		{
			var m = Find(GetType(), name);
			if (m == null || destroyed) return null;
			try { return m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waitFor;
		internal float resumeAt;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => PlayerLoop.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			PlayerLoop.coroutines.Add(co);
			PlayerLoop.Advance(co);
			return co;
		}
		internal override void StopAll() => PlayerLoop.coroutines.ForEach(c => { if (c.owner == this) c.done = true; });
		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object { }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		static readonly float[] Steps = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f };
		internal int step;
		internal Action activate;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }

		/// <summary>Climbs a tenth a frame and rests at exactly 0.9f until activation is allowed.</summary>
		internal void Tick()
		{
			if (isDone) return;
			if (step < Steps.Length - 1) { progress = Steps[++step]; return; }
			if (!allowSceneActivation) return;
			activate?.Invoke();
			progress = 1f;
			isDone = true;
		}
	}

	/// <summary>The host's side of the engine: the frame loop that the console program runs.</summary>
	public static class PlayerLoop
	{
		internal class Call { public MonoBehaviour owner; public string method; public Action action; public float due, repeat; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static int buildingScene;
		public const float FrameTime = 0.02f;

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
			invokes.Add(new Call { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		internal static void Later(float time, Action action) => invokes.Add(new Call { action = action, due = Time.time + time, repeat = -1f });

		static IEnumerable<Behaviour> Live<T>() where T : Behaviour => Object.FindObjectsOfType<T>().Where(b => b.enabled);

		/// <summary>Started behaviours only: one enabled after this frame's Start pass waits for the next.</summary>
		static void Each(string message)
		{
			foreach (var b in Live<MonoBehaviour>()) if (!b.destroyed && b.isActiveAndEnabled && b.started) b.Send(message);
		}

		/// <summary>Runs one frame of game time.</summary>
		public static void Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (var b in Live<MonoBehaviour>()) if (!b.started && !b.destroyed) { b.started = true; b.Send("Start"); }
			Each("FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			Each("Update");
			foreach (var call in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
			{
				if (!invokes.Contains(call)) continue;
				if (call.repeat > 0f) call.due += call.repeat; else invokes.Remove(call);
				if (call.action != null) call.action();
				else if (call.owner) call.owner.Send(call.method);
				else invokes.Remove(call);
			}
			foreach (var co in coroutines.ToList()) Advance(co);
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			GUILayout.BeginPass();
			Each("OnGUI");
			GUILayout.EndPass();
			foreach (var op in loads.ToList()) op.Tick();
			loads.RemoveAll(o => o.isDone);
		}

		/// <summary>Drops every object, scene, timer and pending load, as a fresh start.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToList()) g.DestroyTree();
			objects.Clear(); invokes.Clear(); coroutines.Clear(); loads.Clear();
			Time.time = 0f; Time.timeScale = 1f;
			buildingScene = 0;
		}

		internal static void Advance(Coroutine co)
		{
			if (co.done) return;
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			switch (co.waitFor)
			{
				case AsyncOperation op when !op.isDone: return;
				case Coroutine inner when !inner.done: return;
				case WaitForSeconds _ when Time.time + 1e-4f < co.resumeAt: return;
			}
			co.waitFor = null;
			while (co.stack.Count > 0)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				switch (top.Current)
				{
					case IEnumerator nested: co.stack.Push(nested); continue;
					case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; co.waitFor = w; return;
					default: co.waitFor = top.Current; return;
				}
			}
			co.done = true;
		}

		internal static void Load(AsyncOperation op) => loads.Add(op);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = PlayerLoop.FrameTime;
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, E = 101, Q = 113, S = 115, W = 119 }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		/// <summary>Host: holds the key down for the next frame.</summary>
		public static void Press(KeyCode key) => pressed.Add(key);
		internal static void BeginFrame()
		{
			held.Clear();
			held.UnionWith(pressed);
			pressed.Clear();
		}
		/// <summary>
		/// A press lasts one frame in this stub, so GetKey and GetKeyDown are both true only in the
		/// frame after Press. In Unity, GetKey stays true while the key is held, and GetKeyDown is
		/// true only in its first frame.
		/// </summary>
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key);
		/// <summary>
		/// Every axis reads 0 and any name is accepted here. Unity returns the axis's input value
		/// and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => 0f;
	}

	public static class Debug
	{
		/// <summary>Where the game's log lines go; the console host captures them.</summary>
		public static Action<string> Sink = Console.WriteLine;
		public static void Log(object message) => Sink(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Sink("Warning: " + message);
		public static void LogError(object message) => Sink("Error: " + message);
		public static void LogException(Exception e) => Sink("Exception: " + e);
	}

	/// <summary>Key-value settings kept between runs in a file (PLAYERPREFS_PATH, else game.prefs).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "game.prefs";
		static Dictionary<string, JsonElement> Values => values ??= File.Exists(FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
			: new Dictionary<string, JsonElement>();

		/// <summary>
		/// Each set writes the whole file at once. Unity keeps changes in memory and writes them on
		/// Save or when the application quits.
		/// </summary>
		static void Put(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		public static void SetInt(string key, int value) => Put(key, value);
		public static void SetString(string key, string value) => Put(key, value);
		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		/// <summary>Host: forget what was read, so the file is read again (a new run).</summary>
		public static void Reload() => values = null;
	}

	/// <summary>Unity's JSON over public and [SerializeField] fields, handing on to System.Text.Json.</summary>
	public static class JsonUtility
	{
		public static string ToJson(object obj, bool prettyPrint = false) =>
			obj == null ? "" : Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
		public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T), null);
		public static void FromJsonOverwrite(string json, object objectToOverwrite) => Read(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			var stop = typeof(Object).IsAssignableFrom(type) ? typeof(Object) : typeof(object);
			var chain = new List<Type>();
			for (var t = type; t != null && t != stop && t != typeof(Component); t = t.BaseType) chain.Insert(0, t);
			return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly);
		}

		/// <summary>
		/// Nested objects are written whatever their type, with or without [Serializable], and null
		/// is written as JSON null. Unity skips types that are not serializable and writes default
		/// values for a null string or a null nested class.
		/// </summary>
		static JsonNode Write(object v)
		{
			switch (v)
			{
				case null: return null;
				case string s: return JsonValue.Create(s);
				case bool b: return JsonValue.Create(b);
				case Enum e: return JsonValue.Create(Convert.ToInt32(e));
				case float f: return JsonValue.Create(f);
				case IConvertible c when v.GetType().IsPrimitive: return JsonValue.Create(Convert.ToDouble(c));
				case IEnumerable list: var arr = new JsonArray(); foreach (var e in list) arr.Add(Write(e)); return arr;
			}
			var o = new JsonObject();
			foreach (var f in Fields(v.GetType())) o[f.Name] = Write(f.GetValue(v));
			return o;
		}

		static object Read(JsonNode n, Type type, object into)
		{
			if (n == null) return null;
			if (type == typeof(string)) return n.GetValue<string>();
			if (type == typeof(bool)) return n.GetValue<bool>();
			if (type.IsEnum) return Enum.ToObject(type, (int)n.GetValue<double>());
			if (type.IsPrimitive) return Convert.ChangeType(n.GetValue<double>(), type);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = n.AsArray().Select(e => Read(e, et, null)).ToList();
				if (type.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i); return a; }
				var l = (IList)Activator.CreateInstance(type);
				items.ForEach(x => l.Add(x));
				return l;
			}
			into ??= Activator.CreateInstance(type, true);
			var obj = n.AsObject();
			foreach (var f in Fields(type))
				if (obj.TryGetPropertyValue(f.Name, out var fv)) f.SetValue(into, Read(fv, f.FieldType, null));
			return into;
		}
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.json beside the game, as Unity loads a serialized asset.</summary>
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			var asset = (T)Activator.CreateInstance(typeof(T), true);
			JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// This is always Android here, whatever the host runs on. Unity reports the platform that
		/// is actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
	}

	public static class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public class PropertyAttribute : Attribute { }
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height = 8) { } }
	public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	// Plain data components.
	public sealed class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1f, volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since no clip ever ends here. In Unity it turns false
		/// once a clip that does not loop finishes.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// This plays nothing and leaves isPlaying unchanged. Unity plays the clip over whatever
		/// the source is already playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		/// <summary>
		/// The value is dropped here. Unity sets the named shader property on the material.
		/// </summary>
		public void SetFloat(string name, float value) { }
	}

	public class Renderer : Component
	{
		Material[] _materials;
		public Material[] materials { get => _materials ??= new[] { new Material() }; set => _materials = value; }
		/// <summary>
		/// This returns the renderer's own first material. Unity's material getter gives the
		/// renderer its own copy of a shared material the first time it is used.
		/// </summary>
		public Material material { get => materials[0]; set => materials[0] = value; }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// The parameter is dropped here, so nothing can read it back. Unity sets the named
		/// parameter on the Animator.
		/// </summary>
		public void SetBool(string name, bool value) { }
	}

	public sealed class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
	}

	public sealed class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
	}

	/// <summary>Particles live for startLifetime after they are emitted, over the system's duration.</summary>
	public sealed class ParticleSystem : Component
	{
		public float duration = 1f, startLifetime = 1f, startSize = 1f, startSpeed = 1f;
		public bool loop, playOnAwake = true;
		float playedAt = float.NegativeInfinity, stoppedAt = float.PositiveInfinity;
		public bool isPlaying => stoppedAt == float.PositiveInfinity && playedAt > float.NegativeInfinity
			&& (loop || Time.time < playedAt + duration);
		internal override void OnAdded() { if (playOnAwake) Play(false); }
		IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play(bool withChildren = true) { foreach (var p in Systems(withChildren)) { p.playedAt = Time.time; p.stoppedAt = float.PositiveInfinity; } }
		public void Stop(bool withChildren = true) { foreach (var p in Systems(withChildren)) p.stoppedAt = Math.Min(Time.time, p.loop ? Time.time : p.playedAt + p.duration); }
		public void Clear(bool withChildren = true) { foreach (var p in Systems(withChildren)) if (!p.isPlaying) p.playedAt = float.NegativeInfinity; }
		public bool IsAlive(bool withChildren = true) => Systems(withChildren).Any(p =>
			p.playedAt > float.NegativeInfinity && Time.time < Math.Min(p.stoppedAt, p.loop ? float.PositiveInfinity : p.playedAt + p.duration) + p.startLifetime);
	}

	// Immediate-mode GUI: the host clicks a button or types into a field by its label.
	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		static string click, lastLabel;
		static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
		/// <summary>Labels and buttons drawn in the last pass, for the host's look.</summary>
		public static readonly List<string> Drawn = new List<string>();
		static List<string> drawing = new List<string>();

		/// <summary>Host: the next pass's Button(label) returns true.</summary>
		public static void Click(string label) => click = label;
		/// <summary>Host: the next TextField drawn after Label(label) returns text.</summary>
		public static void Type(string label, string text) => typed[label] = text;

		internal static void BeginPass() { drawing = new List<string>(); lastLabel = null; }
		internal static void EndPass()
		{
			Drawn.Clear();
			Drawn.AddRange(drawing);
			click = null;
			typed.Clear();
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			drawing.Add("[" + text + "]");
			if (click != text) return false;
			click = null;
			return true;
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			drawing.Add(text);
			lastLabel = text;
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			if (lastLabel != null && typed.TryGetValue(lastLabel, out var value)) { typed.Remove(lastLabel); text = value; }
			drawing.Add("<" + text + ">");
			return text;
		}

		public static void Space(float pixels) { }
	}
}
