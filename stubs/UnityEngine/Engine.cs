/*
 * Plain stand-in for the Unity engine's player loop and services: a frame loop on a simulated clock,
 * input, screen, application, PlayerPrefs in a text file, log, random numbers and placeholder assets.
 * Engine is the stand-in's own: the host and the tests drive the game through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<(IEnumerator routine, double at, int frame)> routines = new List<(IEnumerator, double, int)>();
		internal static double clock;
		static int frame;
		public static bool quitting;

		// Calls a message such as Awake, Start or Update, private too, where the component has it.
		internal static void Call(object component, string message)
		{
			(Type, string) key = (component.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				methods[key] = method = key.Item1.GetMethod(message, flags, Type.EmptyTypes);
			}
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Runs a coroutine up to its next yield.
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add((routine, clock + (wait == null ? 0 : wait.seconds), frame));
			}
		}

		// One frame: Start where due, Update, coroutines, then animations.
		public static void Frame(float seconds)
		{
			frame++;
			clock += seconds;
			Time.deltaTime = seconds;
			Input.Next();
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy))
			{
				Call(behaviour, "Update");
			}
			foreach (var waiting in routines.ToArray().Where(r => r.frame < frame && clock >= r.at))
			{
				routines.Remove(waiting);
				Resume(waiting.routine);
			}
			foreach (Animation animation in Object.FindObjectsOfType<Animation>())
			{
				animation.Advance(seconds);
			}
		}

		// Presses a key: held in the next frame, up in the one after.
		public static void PressKey(KeyCode key)
		{
			Input.pressed.Add(key);
		}

		// Empties the scene and the clock, and forgets the PlayerPrefs read, for tests.
		public static void Reset()
		{
			GameObject.scene.Clear();
			routines.Clear();
			clock = 0;
			frame = 0;
			quitting = false;
			Input.pressed.Clear();
			Input.held.Clear();
			Input.up.Clear();
			Screen.SetResolution(720, 1280, true);
			PlayerPrefs.prefs = null;
			Random.generator = new System.Random(0);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float realtimeSinceStartup
		{
			get { return (float)Engine.clock; }
		}
	}

	public enum KeyCode { Escape, Menu }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		internal static void Next()
		{
			up = held;
			held = pressed;
			pressed = new HashSet<KeyCode>();
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static void Quit()
		{
			Engine.quitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	// Held in memory, read at first use from a text file of "type key value" lines and written on Save.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs;

		static string path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, object> all
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
					{
						string[] parts = line.Split(' ', 3);
						prefs[parts[1]] = parts[0] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
							: parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
					}
				}
				return prefs;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			return all.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return Get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			all[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			all[key] = value;
		}

		public static void SetString(string key, string value)
		{
			all[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(path, all.Select(p => (p.Value is int ? "int " : p.Value is float ? "float " : "string ")
				+ p.Key + " " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Resources
	{
		// There is no art: a GameObject is a blank object of that name with an Animation and no clips.
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(GameObject))
			{
				T asset = Activator.CreateInstance<T>();
				asset.name = path;
				return asset;
			}
			GameObject prefab = new GameObject(path, false);
			prefab.AddComponent<Animation>();
			return prefab as T;
		}
	}
}
