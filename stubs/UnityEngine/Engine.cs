// Stand-in for the Unity engine (UnityEngine), not the real one: no rendering, physics or audio.
// It runs the game's scripts as Unity does: objects and components, Awake/OnEnable/Start/Update/OnDisable,
// coroutines on scaled time, and scene loads at the frame's end. Engine is what the player (the start
// program, the tests) drives: it registers scenes, runs frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			// Only a GameObject is queued for destruction; any other object, such as a component,
			// is ignored here, whereas Unity's Destroy removes that component.
			if (obj is GameObject g && g != null) Engine.doomed.Add(g);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			if (obj != null) ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a?.destroyed == false ? a : null, b?.destroyed == false ? b : null);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !Engine.building) Engine.Activate(this, !was);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour script && !Engine.building && activeInHierarchy) Engine.Enable(script);
			return component;
		}

		/// <summary>
		/// The name must match exactly; unlike Unity, a name containing "/" is not followed as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string methodName, object value)
		{
			// A message that no script can take is silently dropped here, while Unity's
			// SendMessage by default logs an error when there is no receiver.
			foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Call(script, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>
		/// Inactive children are searched too, while Unity's GetComponentInChildren without
		/// arguments only returns a component found on an active GameObject.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class =>
			GetComponent<T>() ?? Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy)
				{
					if (value) Engine.Enable(script); else Engine.Disable(script, false);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double until;
		internal int frame;
		internal bool endOfFrame;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	/// <summary>The player's side of the engine: scenes, frames, keys, and Unity's order of calls.</summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string pendingScene;
		internal static bool building;
		static double time;
		static int frameCount;

		public static void Press(KeyCode key) => pressed.Add(key);

		/// <summary>Runs one frame that took the given real seconds.</summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			keysDown = pressed;
			pressed = new HashSet<KeyCode>();
			foreach (var script in Running().ToList())
			{
				if (!script.started && Runs(script))
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (var script in Running().ToList())
			{
				if (script.started && Runs(script)) Call(script, "Update");
			}
			Resume(c => !c.endOfFrame && c.frame < frameCount && time >= c.until);
			Resume(c => c.endOfFrame);
			foreach (var g in doomed.ToList()) DestroyNow(g);
			doomed.Clear();
			keysDown.Clear();
			if (pendingScene != null) LoadNow();
		}

		/// <summary>Destroys every object and clears the saved state, as a fresh install.</summary>
		public static void Reset()
		{
			foreach (var g in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(g);
			PlayerPrefs.values.Clear();
			routines.Clear();
			pendingScene = Application.loadedLevelName = null;
			Time.timeScale = AudioListener.volume = 1;
		}

		static IEnumerable<MonoBehaviour> Running() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

		static bool Runs(MonoBehaviour script) => script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (var c in routines.Where(due).ToList())
			{
				if (routines.Remove(c)) Step(c);
			}
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			c.frame = frameCount;
			c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
			c.until = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
			routines.Add(c);
		}

		/// <summary>Calls a script's method by name, private too, as Unity sends its messages.</summary>
		internal static object Call(MonoBehaviour script, string methodName, params object[] args)
		{
			var type = script.GetType();
			if (!methods.TryGetValue((type, methodName), out var method))
				methods[(type, methodName)] = method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			try
			{
				return method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Enable(MonoBehaviour script)
		{
			if (!script.awoken)
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			if (script.enabled && !script.live && script.gameObject.activeInHierarchy)
			{
				script.live = true;
				Call(script, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour script, bool stopCoroutines)
		{
			if (script.live)
			{
				script.live = false;
				Call(script, "OnDisable");
			}
			if (stopCoroutines) routines.RemoveAll(c => c.owner == script);
		}

		/// <summary>Called when an object's activeInHierarchy changed; walks the children that follow it.</summary>
		internal static void Activate(GameObject g, bool on)
		{
			foreach (var script in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (on) Enable(script); else Disable(script, true);
			}
			for (int i = 0; i < g.transform.childCount; i++)
			{
				var child = g.transform.GetChild(i).gameObject;
				if (child.activeSelf) Activate(child, on);
			}
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			if (g.activeInHierarchy) Activate(g, false);
			for (int i = 0; i < g.transform.childCount; i++) DestroyNow(g.transform.GetChild(i).gameObject);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		static void LoadNow()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (var g in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(g);
			Application.loadedLevelName = name;
			Debug.Log("Scene: " + name);
			building = true;
			scenes[name]();
			building = false;
			foreach (var g in objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList()) Activate(g, true);
		}
	}
}
