// Stand-in for Unity's objects and components: only the members that ShootEm's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.components.Clear();
			foreach (Component c in source.components) {
				// The copy is shallow, so fields that refer to other objects stay shared with the
				// original, except each renderer's material, unlike Unity, which remaps references
				// within the copied object.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is Renderer r) {
					r.material = (Material)r.material.MemberwiseClone();
				}
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.SendMessage("Awake");
			return part != null ? clone.GetComponent(part.GetType()) : clone;
		}

		public static void Destroy(Object obj)
		{
			// Anything but a GameObject throws here, unlike Unity, which can also destroy a single
			// component.
			Engine.doomed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) {
				Call(c, methodName, value);
			}
		}

		// Calls the method whatever its access; one that returns IEnumerator runs as a coroutine.
		internal static void Call(Component c, string methodName, object value)
		{
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A missing method is skipped silently, unlike Unity's SendMessage, which by default
			// logs an error when no component receives it.
			if (m == null) {
				return;
			}
			object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			if (result is IEnumerator routine) {
				((MonoBehaviour)c).StartCoroutine(routine);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, body = routine });
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animation : Component
	{
		public void Play(string animation)
		{
			Console.WriteLine("animation " + animation + " on " + gameObject.name);
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (AudioListener.volume > 0 && volume > 0) {
				Console.WriteLine("sound " + clip.name);
			}
		}
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The mode is ignored and the force is added straight to velocity, as Unity's Impulse
			// mode would do for a mass of 1.
			velocity = velocity + force;
		}

		public void AddTorque(float x, float y, float z)
		{
		}
	}

	public class Collider : Component
	{
		public Vector3 halfSize = new Vector3(0.5f, 0.5f, 0.5f);
	}

	public class Camera : Component
	{
		public float nearClipPlane = 0.3f;

		public static Camera main { get { return Engine.objects.Find(o => o.GetComponent<Camera>() != null)?.GetComponent<Camera>(); } }
		public static Camera mainCamera { get { return main; } }

		// 60 degrees of vertical field over the screen's height.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f) * p.z;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
		}
	}
}
