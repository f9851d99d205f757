/*
 * Plain stand-in for the Unity engine (no registry serves it): scene objects, components and
 * transforms, with only the members that the game, the other stand-ins, the start and the host call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, children are not copied, the clone's Transform starts at its defaults
		/// instead of the original's, and Awake is not called.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach (Component component in source.components.Skip(1))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.SetParent(parent, worldPositionStays);
			return copy as T;
		}

		/// <summary>
		/// Removes the object and its descendants at once; Unity destroys later in the frame and
		/// also accepts components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gone = (GameObject)obj;
			gone.transform.SetParent(null);
			GameObject.scene.RemoveAll(g => g == gone || g.transform.IsChildOf(gone.transform));
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			return GameObject.scene.ToArray().Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) : this(name, true)
		{
		}

		// An object outside the scene is an asset, as Resources.Load gives.
		internal GameObject(string name, bool in_scene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (in_scene)
			{
				scene.Add(this);
			}
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour && scene.Contains(this) && activeInHierarchy)
			{
				Engine.Call(component, "Awake");
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, Engine.flags);
				if (method != null)
				{
					object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
					received = true;
				}
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();

		// Positions are kept as world positions, so a new parent moves nothing.
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		public bool IsChildOf(Transform ancestor)
		{
			return parent != null && (parent == ancestor || parent.IsChildOf(ancestor));
		}

		// Finds a child by a path such as "A/B", inactive children included.
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
			}
			return found;
		}
	}
}
