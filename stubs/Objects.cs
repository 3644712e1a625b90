// Engine stand-in: objects, components, transforms, scripts and the host's frame loop. It does
// the work the game's scripts rely on (see README); it is not the engine and renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Only the name here; Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (!Dead(obj)) Engine.destroyQueue.Add((obj, Time.time + t));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var root = Engine.Clone(original, out var map);
			root.transform.position = position;
			root.transform.rotation = rotation;
			Engine.Wake(map.Values);
			return (T)map[original];
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool template;
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform => (Transform)components[0];

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only stores the flag, unlike Unity, which also calls OnEnable or OnDisable and a first
		/// Awake.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		internal bool activeSelf => active;

		/// <summary>Host call: the engine adds a component when it loads a scene.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			Serializer.Defaults(c);
			components.Add(c);
			// Awake runs here even when the object is inactive, and no OnEnable follows; Unity
			// defers Awake until the object is active and then calls OnEnable.
			if (!template && c is MonoBehaviour script) script.Awaken();
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			void Walk(GameObject g)
			{
				found.AddRange(g.components.Where(type.IsInstanceOfType));
				foreach (var child in g.transform.children)
					if (child.gameObject.activeSelf) Walk(child.gameObject);
			}
			Walk(this);
			return found.ToArray();
		}

		public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);

		/// <summary>
		/// Matches the whole name only; Unity also treats a name containing '/' as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

		// Copies this component onto a clone's object; the engine copies built-in components whole.
		internal virtual Component CloneOnto(GameObject target)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = target;
			return c;
		}

		// Points the clone's references into the clone's hierarchy.
		internal virtual void Remap(Func<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		internal override Component CloneOnto(GameObject target)
		{
			var c = (MonoBehaviour)Activator.CreateInstance(GetType());
			c.gameObject = target;
			c.enabled = enabled;
			foreach (var f in Serializer.Fields(GetType()))
				f.SetValue(c, Serializer.Copy(f.GetValue(this)));
			return c;
		}

		internal override void Remap(Func<Object, Object> map)
		{
			foreach (var f in Serializer.Fields(GetType()))
			{
				var v = f.GetValue(this);
				if (v is Object o) f.SetValue(this, map(o));
				else if (v is Object[] array)
					for (int i = 0; i < array.Length; i++) array[i] = map(array[i]);
			}
		}

		internal void Awaken()
		{
			if (awoken) return;
			awoken = true;
			Engine.Call(this, "Awake");
		}
	}

	/// <summary>What the engine's serializer does to a script's fields: which ones it keeps, their
	/// defaults on a new component, and how a clone copies them.</summary>
	static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] Fields(Type type)
		{
			if (cache.TryGetValue(type, out var fields)) return fields;
			var list = new List<FieldInfo>();
			// Readonly fields are kept and copied here, though Unity does not serialize them.
			for (var t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && Kept(f.FieldType))
						list.Add(f);
			return cache[type] = list.ToArray();
		}

		/// <summary>
		/// Every value type counts as kept, where Unity keeps only primitives, enums, its own
		/// structs and [Serializable] structs. List&lt;T&gt; fields and [Serializable] classes,
		/// which Unity keeps, are skipped, so clones leave them at their constructor values.
		/// </summary>
		static bool Kept(Type t) => t.IsArray ? t.GetArrayRank() == 1 && Kept(t.GetElementType())
			: t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(GUIStyle);

		internal static object Copy(object v) => v switch
		{
			Array a => a.Clone(),
			GUIStyle s => s.Copy(),
			_ => v,
		};

		internal static void Defaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (var f in Fields(c.GetType()))
				if (f.GetValue(c) == null)
				{
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
				if (value != null && value.gameObject.template && !gameObject.template) Engine.MarkTemplate(gameObject);
			}
		}

		// Hangs this under p keeping the local pose, as a clone's children are.
		internal void Link(Transform p)
		{
			parentTransform = p;
			p.children.Add(this);
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		internal override Component CloneOnto(GameObject target)
		{
			var t = target.transform;
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			return t;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed here; Unity lets scripts set fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.log.Add(message?.ToString());
		public static void LogError(object message) => Engine.log.Add("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>
	/// The host's part of the engine: it holds the scene and the prefab templates, runs frames and
	/// records what the scripts log. The example and the tests drive the game through it.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<string> log = new List<string>();
		internal static readonly List<GUIDraw> draws = new List<GUIDraw>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int frame;

		/// <summary>Everything the scripts logged, errors prefixed "Error: ".</summary>
		public static IReadOnlyList<string> Log => log;
		/// <summary>The GUI draws of the last frame, in order.</summary>
		public static IReadOnlyList<GUIDraw> Draws => draws;
		public static int Frame => frame;

		/// <summary>Takes a built object and its children out of the scene and holds it as a prefab
		/// template: not found, not run, only cloned.</summary>
		public static GameObject Prefab(GameObject root)
		{
			MarkTemplate(root);
			return root;
		}

		internal static void MarkTemplate(GameObject g)
		{
			g.template = true;
			scene.Remove(g);
			foreach (var child in g.transform.children) MarkTemplate(child.gameObject);
		}

		/// <summary>Empties the scene and puts time, input, settings, screen and physics back to a new
		/// start, so each run begins alike.</summary>
		public static void Reset()
		{
			foreach (var g in scene.ToList()) Kill(g);
			destroyQueue.Clear();
			log.Clear();
			draws.Clear();
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			Screen.SetResolution(1024, 768, false);
			Application.Reset();
			QualitySettings.SetQualityLevel(0);
			Cursor.lockState = CursorLockMode.None;
			AudioListener.volume = 1;
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>One frame: a physics step while time runs, then Update, animation and OnGUI, then
		/// the destroys that fell due and a level load.</summary>
		public static void Step()
		{
			frame++;
			// Every frame lasts 0.02 seconds scaled by timeScale, where Unity measures real frame
			// time. FixedUpdate runs once per frame here, not as many times as the elapsed time
			// needs.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = Scripts().ToList();
			foreach (var s in scripts)
				if (!s.started && Runs(s)) { s.started = true; Call(s, "Start"); }
			if (Time.timeScale > 0)
			{
				foreach (var s in scripts) if (Runs(s)) Call(s, "FixedUpdate");
				Physics.Step();
			}
			Physics.MouseOver();
			foreach (var s in scripts) if (Runs(s)) Call(s, "Update");
			foreach (var a in Live().SelectMany(g => g.components).OfType<Animation>().ToList()) a.Advance();
			draws.Clear();
			foreach (var s in scripts)
				if (Runs(s))
				{
					GUI.color = Color.white;
					GUI.matrix = Matrix4x4.identity;
					GUI.depth = 0;
					GUI.current = s;
					// One OnGUI call per script per frame, unlike Unity, which calls OnGUI once
					// for each GUI event, at least for layout and repaint.
					Call(s, "OnGUI");
				}
			// Destroying here calls neither OnDisable nor OnDestroy on the scripts, unlike Unity,
			// which calls them.
			foreach (var item in destroyQueue.Where(d => d.due <= Time.time + 1e-4f).ToList())
			{
				destroyQueue.Remove(item);
				if (item.obj is GameObject g) Kill(g);
				else if (item.obj is Component c && !c.destroyed) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			// A level load only empties the scene; nothing of a new level is built, unlike Unity.
			if (Application.levelToLoad != null)
			{
				Application.levelToLoad = null;
				foreach (var g in scene.ToList()) Kill(g);
			}
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;

		static IEnumerable<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>());

		internal static IEnumerable<GameObject> Live() => scene.Where(g => !g.destroyed && g.activeInHierarchy);

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
			g.transform.parent?.children.Remove(g.transform);
			scene.Remove(g);
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		internal static void Call(MonoBehaviour s, string name, params object[] args)
		{
			var m = Method(s.GetType(), name);
			// A Start or other message that returns IEnumerator only builds the enumerator here,
			// so its body never runs; Unity runs such a Start as a coroutine.
			if (m != null) Invoke(s, m, m.GetParameters().Length == 0 ? null : args);
		}

		static void Invoke(MonoBehaviour s, MethodInfo m, object[] args)
		{
			try { m.Invoke(s, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static void Send(GameObject g, string name, object value, bool withValue)
		{
			bool received = false;
			foreach (var s in g.components.OfType<MonoBehaviour>().ToList())
			{
				var m = Method(s.GetType(), name);
				if (m == null) continue;
				var p = m.GetParameters();
				if (p.Length == 0) Invoke(s, m, null);
				else if (p.Length == 1 && withValue && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) Invoke(s, m, new[] { value });
				else { Debug.LogError($"Failed to call function {name} of class {s.GetType().Name}"); continue; }
				received = true;
			}
			if (!received) Debug.LogError($"SendMessage {name} has no receiver!");
		}

		// Clones the original's whole hierarchy with the clone rules; map pairs each original
		// object and component with its copy.
		internal static GameObject Clone(Object original, out Dictionary<Object, Object> map)
		{
			var source = original is Component c ? c.gameObject : (GameObject)original;
			var pairs = new Dictionary<Object, Object>();
			GameObject Copy(GameObject g, Transform parent)
			{
				var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer };
				copy.SetActive(g.activeSelf);
				pairs[g] = copy;
				foreach (var comp in g.components)
				{
					var cc = comp.CloneOnto(copy);
					if (!(cc is Transform)) copy.components.Add(cc);
					pairs[comp] = cc;
				}
				if (parent != null) copy.transform.Link(parent);
				foreach (var child in g.transform.children.ToList()) Copy(child.gameObject, copy.transform);
				return copy;
			}
			var root = Copy(source, null);
			root.name = source.name + "(Clone)";
			foreach (var cc in pairs.Values.OfType<Component>()) cc.Remap(o => o != null && pairs.TryGetValue(o, out var n) ? n : o);
			map = pairs;
			return root;
		}

		internal static void Wake(IEnumerable<Object> created)
		{
			foreach (var s in created.OfType<MonoBehaviour>().ToList()) s.Awaken();
		}
	}
}
