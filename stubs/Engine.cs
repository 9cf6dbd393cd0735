// Stand-in for the Unity engine (UnityEngine): its objects, scripts and frame loop, only the members
// the game's scripts call, so that they run under .NET. Engine is the host's part: frames, keys, levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Accepts only a GameObject, unlike Unity's Object.Destroy, which also takes a single
		/// component or asset.
		/// </summary>
		public static void Destroy(GameObject obj, float t = 0)
		{
			Engine.destroys.Add((obj, Engine.time + t));
		}
		/// <summary>
		/// Copies only the original's own components, with their fields copied shallowly, and none
		/// of its children; Unity clones the whole hierarchy and deep-copies serialised data.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var o = original as GameObject;
			var clone = new GameObject(o.name + "(Clone)") { tag = o.tag, activeSelf = o.activeSelf };
			clone.transform.position = position;
			foreach (var c in o.components.Where(c => !(c is Transform)))
				clone.Add(c.Copy());
			return clone as T;
		}
		public static void DontDestroyOnLoad(GameObject obj)
		{
			obj.kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// The clone's fields are this one's, as Instantiate copies a prefab's serialised state.
		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour m)
				m.awoken = m.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
		public void StartCoroutine(string methodName)
		{
			Engine.Step(this, (IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal long stamp = ++Engine.stamps;
		internal bool active => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active);

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(new Transform());
			Engine.objects.Add(this);
		}
		public void SetActive(bool value)
		{
			bool was = active;
			activeSelf = value;
			if (active && !was)
				Engine.Activate(this);
		}
		public bool CompareTag(string t) => tag == t;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m && active)
				Engine.Wake(m);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToList())
			{
				var method = m.GetType().GetMethod(methodName, Engine.Any);
				if (method == null)
					continue;
				received = true;
				var p = method.GetParameters();
				Engine.Invoke(m, method, p.Length == 0 ? null : new[] { Convert(value, p[0].ParameterType) });
			}
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
		// A button's string argument, read as the inspector would for the parameter's type.
		static object Convert(object value, Type type)
		{
			if (!(value is string s) || type == typeof(string))
				return value;
			if (type.IsEnum)
				return Enum.Parse(type, s);
			if (type == typeof(GameObject))
				return Find(s);
			if (typeof(Component).IsAssignableFrom(type))
				return Find(s).components.FirstOrDefault(type.IsInstanceOfType);
			return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
	}

	public class Transform : Component
	{
		Transform up;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return up; }
			set { var p = position; up = value; position = p; }
		}
		/// <summary>
		/// The parent's position plus the local offset, ignoring the parent's rotation and scale,
		/// which Unity also applies.
		/// </summary>
		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}
		/// <summary>
		/// Turns by the y angle only and ignores any parent rotation, whereas Unity's Translate
		/// moves along the object's full local axes.
		/// </summary>
		public void Translate(Vector3 v)
		{
			double a = eulerAngles.y * Math.PI / 180;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			position += new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}

	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour m, IEnumerator e, double due, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
		internal static List<(GameObject o, double due)> destroys = new List<(GameObject, double)>();
		internal static double time;
		internal static long stamps;
		static int frame;
		internal static KeyCode? key;
		public static bool quit;
		public static string[] levels;
		public static Action<string> loader;

		// One frame of dt seconds, in Unity's order; a key released before it is seen by this frame only.
		public static void Frame(float dt, KeyCode? released = null)
		{
			key = released;
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			foreach (var m in Scripts().Where(m => !m.started))
			{
				m.started = true;
				Call(m, "Start");
			}
			foreach (var m in Scripts().Where(m => m.started))
				Call(m, "Update");
			foreach (var r in routines.ToList())
				if (r.frame < frame && r.due <= time + 1e-4 && r.m.gameObject.active)
				{
					routines.Remove(r);
					Step(r.m, r.e);
				}
			foreach (var b in objects.Where(o => o.active).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
				b.transform.position += b.velocity * Time.deltaTime;
			foreach (var m in Scripts().Where(m => m.started))
				Call(m, "LateUpdate");
			foreach (var d in destroys.ToList())
				if (d.due <= time + 1e-4)
				{
					destroys.Remove(d);
					Remove(d.o);
				}
			key = null;
		}

		static List<MonoBehaviour> Scripts() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		internal static void Call(MonoBehaviour m, string name)
		{
			var method = m.GetType().GetMethod(name, Any);
			if (method != null && m.gameObject.active)
				Invoke(m, method, null);
		}
		internal static void Invoke(MonoBehaviour m, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(m, args);
			}
			catch (TargetInvocationException e)
			{
				Log(m, e.InnerException);
			}
		}
		static void Log(MonoBehaviour m, Exception e)
		{
			Console.Error.WriteLine(m.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
		}
		// Runs a coroutine up to its next yield; it resumes once that yield's wait has passed.
		internal static void Step(MonoBehaviour m, IEnumerator e)
		{
			try
			{
				if (e.MoveNext())
					routines.Add((m, e, time + ((e.Current as WaitForSeconds)?.seconds ?? 0), frame));
			}
			catch (Exception x)
			{
				Log(m, x);
			}
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
		}
		// An object that becomes active, with its children, goes last in GameObject.Find's order.
		internal static void Activate(GameObject o)
		{
			o.stamp = ++stamps;
			foreach (var m in o.components.OfType<MonoBehaviour>().ToList())
				Wake(m);
			foreach (var c in Children(o).Where(c => c.activeSelf))
				Activate(c);
		}
		// The objects active in the hierarchy, in the order they became active.
		internal static IEnumerable<GameObject> Active() => objects.Where(o => o.active).OrderBy(o => o.stamp);
		static List<GameObject> Children(GameObject o) => objects.Where(c => ReferenceEquals(c.transform.parent, o.transform)).ToList();

		internal static void Remove(GameObject o)
		{
			if (o.destroyed)
				return;
			foreach (var c in Children(o))
				Remove(c);
			objects.Remove(o);
			o.destroyed = true;
			foreach (var c in o.components)
				c.destroyed = true;
			routines.RemoveAll(r => r.m.destroyed);
		}

		// Destroys every object of the run, kept ones too, and forgets the saved preferences.
		internal static void Reset()
		{
			foreach (var o in objects.ToList())
				Remove(o);
			destroys.Clear();
			PlayerPrefs.DeleteAll();
			time = Time.realtimeSinceStartup = 0;
			quit = false;
		}
	}
}
