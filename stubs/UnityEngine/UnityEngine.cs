// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not
// Unity, it draws nothing. It holds only what the game's scripts call and keeps the engine's rules
// they rely on. Engine, at the end, is not Unity's: it is the host's entry (scene builders by name,
// the loaded scene's objects, one frame).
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
		internal virtual bool Gone => destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.Gone;

		/// <summary>Clones the GameObject, or the GameObject of the component, with its components.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var source = original as GameObject ?? (original as Component).gameObject;
			var copy = new GameObject(source.name + "(Clone)") { activeSelf = source.activeSelf };
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			foreach (var c in source.components.Skip(1))
				copy.Add(c.Clone());
			copy.Wake();
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf(original as Component)];
		}

		/// <summary>The GameObject and its children are gone after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.Schedule(t, null, null, () =>
			{
				foreach (var g in ((GameObject)obj).Tree())
				{
					g.Sleep();
					g.destroyed = true;
					Engine.Objects.Remove(g);
				}
			});
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new Transform());
			Engine.Objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = Add(new T());
			Wake();
			return c;
		}

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			if (c is MonoBehaviour m)
				m.awoken = m.started = m.on = false;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		/// <summary>Calls Awake (first time) and OnEnable at once, or OnDisable and stops the coroutines.</summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			var tree = Tree();
			if (!value)
				tree.ForEach(g => g.Sleep());
			activeSelf = value;
			if (value)
				tree.ForEach(g => g.Wake());
		}

		internal List<GameObject> Tree()
		{
			var tree = new List<GameObject> { this };
			foreach (var child in transform.children.ToList())
				tree.AddRange(child.gameObject.Tree());
			return tree;
		}

		internal void Wake()
		{
			if (Engine.loading || !activeInHierarchy)
				return;
			foreach (var m in GetComponents<MonoBehaviour>())
			{
				if (!m.awoken)
				{
					m.awoken = true;
					m.Send("Awake");
				}
				if (!m.on)
				{
					m.on = true;
					m.Send("OnEnable");
				}
			}
		}

		internal void Sleep()
		{
			foreach (var m in GetComponents<MonoBehaviour>().Where(m => m.on))
			{
				m.on = false;
				m.Send("OnDisable");
				Engine.Stop(m, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Gone => gameObject.Gone;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	/// <summary>Positions are world positions; a child keeps its own when the parent moves.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public void SetParent(Transform p)
		{
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started, on;

		/// <summary>Calls a message by name, also a private one, when the script has it.</summary>
		internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

		/// <summary>Runs to the first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
		/// <summary>Stops that very enumerator only.</summary>
		public void StopCoroutine(IEnumerator routine) => Engine.Stop(this, routine);
		public void StopAllCoroutines() => Engine.Stop(this, null);
		public void Invoke(string methodName, float time) => Engine.Schedule(time, this, null, () => Send(methodName));
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public class Sprite : Object { }

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => prefs[key] = value;
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	/// <summary>A frame is 1/50 s of game time, scaled by timeScale.</summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The host's entry, not Unity's: register a scene builder by name, and run one frame. A frame
	/// loads the scene asked for, gives Awake and OnEnable to the active objects that have not had
	/// them (a builder's objects get them here, after their fields are wired), Start, Update, and
	/// then the coroutines, Invokes and Destroys that are due in game time.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static string SceneName { get; private set; }
		internal static string next;
		internal static bool loading;
		static int frame;
		static double now;
		static readonly List<Pending> pending = new List<Pending>();

		class Pending
		{
			public double due;
			public int frame;
			public MonoBehaviour owner;
			public IEnumerator routine;
			public Action act;
		}

		internal static void Schedule(float seconds, MonoBehaviour owner, IEnumerator routine, Action act) =>
			pending.Add(new Pending { due = now + seconds, frame = frame, owner = owner, routine = routine, act = act });

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0, owner, routine, () => Step(owner, routine));
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine) =>
			pending.RemoveAll(p => p.owner == owner && p.routine != null && (routine == null || p.routine == routine));

		public static void Frame()
		{
			frame++;
			if (next != null)
				Load();
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Objects.ToList().ForEach(g => g.Wake());
			foreach (var m in Behaviours().Where(m => !m.started))
			{
				m.started = true;
				m.Send("Start");
			}
			foreach (var m in Behaviours().Where(m => m.started))
				m.Send("Update");
			foreach (var p in pending.Where(p => p.due <= now && p.frame < frame).ToList())
				if (pending.Remove(p))
					p.act();
		}

		/// <summary>Checked one by one, as a Start may close another page.</summary>
		static IEnumerable<MonoBehaviour> Behaviours() =>
			Objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => m.gameObject.activeInHierarchy);

		static void Load()
		{
			Objects.ForEach(g => g.destroyed = true);
			Objects.Clear();
			pending.Clear();
			SceneName = next;
			next = null;
			loading = true;
			Scenes[SceneName]();
			loading = false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		float fill = 1;

		/// <summary>Kept within 0..1, as Unity does.</summary>
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Done at the start of the next frame.</summary>
		public static void LoadScene(string sceneName) => Engine.next = sceneName;
	}
}
