// Stand-in for the Unity engine (UnityEngine): its values, settings, saved preferences, levels, sound
// and physics, only the members the game's scripts call. There is no sound device: clips are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static float Cos(float f) => (float)Math.Cos(f);
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { Android, LinuxPlayer }

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) => Engine.key == key;
	}

	// Kept in memory for the run; a key reads as its own type only, else as Unity's default.
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> keys = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static bool HasKey(string key) => keys.ContainsKey(key);
		public static void DeleteAll() => keys.Clear();
		public static void SetInt(string key, int value) => keys[key] = value;
		public static void SetFloat(string key, float value) => keys[key] = value;
		public static void SetString(string key, string value) => keys[key] = value;
		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, "");
		static T Get<T>(string key, T empty) => keys.TryGetValue(key, out var v) && v is T t ? t : empty;
	}

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, whatever the host, whereas Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.levels, name));
		/// <summary>
		/// The load runs at once: old roots are removed and the new level is built before the call
		/// returns, whereas Unity finishes a load only after the current frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach (var o in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList())
				Engine.Remove(o);
			loadedLevel = index;
			Engine.loader(Engine.levels[index]);
		}
		public static void Quit() => Engine.quit = true;
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("play " + clip.name);
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Material : Object { }

	public static class RenderSettings
	{
		public static Material skybox;
	}

	// No gravity and no collisions: forces change the velocity, by which Engine.Frame moves the object.
	public class Rigidbody : Component
	{
		public bool useGravity = true, freezeRotation;
		public Vector3 velocity, angularVelocity;

		public void AddForce(Vector3 force) => velocity += force * 0.02f;
		public void AddTorque(Vector3 torque) => angularVelocity += torque * 0.02f;
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is ignored; in Unity it only labels fields in the inspector.
		/// </summary>
		public HeaderAttribute(string header) { }
	}
}
