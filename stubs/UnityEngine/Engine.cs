// Stand-in for the Unity engine's player loop and scene loading: what the host drives. One frame is
// one physics step of Time.deltaTime; invokes, coroutine waits and delayed destroys run on that clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>A pending Invoke, or a coroutine when routine is set.</summary>
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public int due, repeat;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Builders by scene name: each creates the scene's objects and wires their fields.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		internal static string pendingScene;
		internal static int frame;
		internal static readonly List<Call> invokes = new List<Call>(), routines = new List<Call>();
		internal static readonly List<(GameObject obj, int due)> destroys = new List<(GameObject, int)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static int Frames(float seconds)
		{
			return Math.Max(0, (int)Math.Ceiling(seconds / Time.deltaTime - 0.001));
		}

		/// <summary>Calls the named method of a script, private ones too, if it has one.</summary>
		internal static void Send(MonoBehaviour b, string name, object value = null)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try
			{
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException);
			}
		}

		/// <summary>Every scene object goes, the builder runs, then the scripts wake and start, as before the next frame.</summary>
		public static void LoadScene(string name)
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			scene = name;
			scenes[name]();
			var scripts = Behaviours();
			SendAll(scripts, "Awake");
			Start(scripts);
		}

		static void Start(List<MonoBehaviour> scripts)
		{
			foreach (var b in scripts.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void SendAll(List<MonoBehaviour> scripts, string name)
		{
			foreach (var b in scripts.Where(b => b.gameObject.activeInHierarchy))
			{
				Send(b, name);
			}
		}

		internal static void Step(Call c)
		{
			routines.Remove(c);
			if (c.routine.MoveNext())
			{
				c.due = frame + (c.routine.Current is WaitForSeconds w ? Frames(w.seconds) : 1);
				routines.Add(c);
			}
		}

		/// <summary>Start where not yet, FixedUpdate, Update, invokes and coroutines, LateUpdate; then destroys and a scene load.</summary>
		public static void Frame()
		{
			frame++;
			var scripts = Behaviours();
			Start(scripts);
			SendAll(scripts, "FixedUpdate");
			SendAll(scripts, "Update");
			foreach (var c in invokes.Where(c => c.due <= frame).ToList())
			{
				if (!invokes.Contains(c))
				{
					continue;
				}
				invokes.Remove(c);
				if (c.repeat > 0)
				{
					c.due += c.repeat;
					invokes.Add(c);
				}
				Send(c.owner, c.method);
			}
			foreach (var c in routines.Where(c => c.due <= frame).ToList())
			{
				Step(c);
			}
			SendAll(scripts, "LateUpdate");
			Input.mouseButtonDown = false;
			Input.key = null;
			foreach (var d in destroys.Where(d => d.due <= frame).ToList())
			{
				destroys.Remove(d);
				objects.RemoveAll(o => o.transform.Under(d.obj.transform));
			}
			if (pendingScene != null)
			{
				var name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		/// <summary>Two triggers meet: each object's scripts get OnTriggerEnter with the other's collider.</summary>
		public static void Touch(GameObject a, GameObject b)
		{
			a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
			b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}
}
