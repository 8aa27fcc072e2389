// Stand-in for the Unity engine's objects and components: plain C# with no physics, rendering or
// sound device; only what the game's scripts call and the host needs to build its scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>A live copy of a prefab: each component is copied with its fields, then woken.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			foreach (var c in original.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			copy.SendMessage("Awake");
			return copy;
		}

		/// <summary>Removes the object and its children at the end of the frame, or after t seconds.</summary>
		public static void Destroy(GameObject obj, float t = 0f)
		{
			Engine.destroys.Add((obj, Engine.frame + Engine.Frames(t)));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		/// <summary>A new object is a scene object; the host takes prefabs out of Engine.objects.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>Sets this object and its children, with theirs.</summary>
		public void SetActiveRecursively(bool state)
		{
			foreach (var o in Engine.objects.Where(o => o.transform.Under(transform)))
			{
				o.active = state;
			}
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>())
			{
				Engine.Send(b, methodName, value);
			}
		}

		/// <summary>By name, or by path "A/B/C"; a leading "/" asks for a root. Active objects only.</summary>
		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/').Split('/');
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && Matches(o.transform, path, path.Length - 1, name.StartsWith("/")));
		}

		static bool Matches(Transform t, string[] path, int i, bool rooted)
		{
			return t != null && t.gameObject.name == path[i]
				&& (i == 0 ? !rooted || t.parent == null : Matches(t.parent, path, i - 1, rooted));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.frame + Engine.Frames(time), repeat = Engine.Frames(repeatRate) });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(c => c.owner == this && c.method == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Call { owner = this, routine = routine });
		}
	}

	/// <summary>World positions only: children do not follow their parent.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation;
		public Transform parent;
		public Transform root => parent == null ? this : parent.root;

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation.eulerAngles = localRotation.eulerAngles + eulerAngles;
		}

		internal bool Under(Transform ancestor)
		{
			return this == ancestor || parent != null && parent.Under(ancestor);
		}
	}

	public class Collider : Component { }

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class Animation : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class AudioClip : Object { }

	public class Material : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>An orthographic view centred on the screen.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return (position - transform.position) * (Screen.height / (2 * orthographicSize)) + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		}
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
