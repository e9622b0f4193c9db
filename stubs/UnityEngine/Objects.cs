// A plain stand-in for Unity's engine (Unity is a host these machines lack): its objects, components
// and assets, with only the members that the game's scripts call and a host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Copies only this object's own components, each as a shallow member copy. Unity also
		/// clones child objects and points references inside the copied hierarchy at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.components.Clear();
			foreach (Component c in from.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Console.WriteLine(copy.name + " made");
			return original is GameObject ? copy : copy.components[from.components.IndexOf((Component)original)];
		}

		/// <summary>
		/// Only whole objects are handled here: a component throws on the cast when the timer
		/// fires, whereas Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			PlayerLoop.After(t, null, () => { if (GameObject.scene.Remove((GameObject)obj)) Console.WriteLine(obj.name + " destroyed"); });
		}
	}

	public sealed class GameObject : Object
	{
		// The live objects of the loaded scene.
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			if (live)
				scene.Add(this);
		}

		public bool activeSelf { get; private set; }
		public Transform transform { get { return GetComponent<Transform>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (value != activeSelf)
				Console.WriteLine(name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.After(time, this, () => Call(methodName), methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return PlayerLoop.Waiting(this, methodName);
		}

		/// <summary>
		/// A yield other than WaitForSeconds resumes through a zero-second timer here, which can
		/// run in the same frame, while Unity waits for the next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				PlayerLoop.After(wait == null ? 0 : wait.seconds, this, () => StartCoroutine(routine));
			}
		}

		internal void Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine(gameObject.name + " plays " + clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine(gameObject.name + " plays " + clip.name + " at volume " + volumeScale);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component {}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AudioClip : Object {}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class GUIStyle
	{
		public string name;
	}

	public static class Resources
	{
		// There is no art: each load gives a blank placeholder named after its path.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = systemTypeInstance == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}
}
