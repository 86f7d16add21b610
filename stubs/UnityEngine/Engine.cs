// Stand-in for the Unity engine: the level, the frame a host runs, 2D physics, input, time and the rest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's part that a host drives: it starts a level and runs frames.</summary>
	public static class Engine
	{
		internal static List<GameObject> level = new List<GameObject>();
		internal static List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
		internal static double clock;
		static int frames;
		static int nextLevel = -1;
		static Action<int> builder;
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<string> reported = new HashSet<string>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Starts afresh on level n, built by the host's builder, which also builds each level loaded later.</summary>
		public static void Start(int n, Action<int> levelBuilder)
		{
			builder = levelBuilder;
			Time.timeScale = 1;
			Input.axes.Clear();
			Input.pressed.Clear();
			Screen.SetResolution(800, 600, false);
			Application.quit = false;
			reported.Clear();
			Load(n);
		}

		static void Load(int n)
		{
			level.Clear();
			doomed.Clear();
			contacts.Clear();
			nextLevel = -1;
			Application.loadedLevel = n;
			builder(n);
		}

		internal static void LoadAtEndOfFrame(int n) => nextLevel = n;
		internal static IEnumerable<GameObject> Active() => level.Where(g => g.activeInHierarchy);

		/// <summary>Takes an object and its children out of the level; destroyed, they read as null from then on.</summary>
		internal static void Remove(GameObject obj, bool destroy = false)
		{
			level.Remove(obj);
			foreach(Transform child in obj.own.children)
				Remove(child.gameObject, destroy);
			obj.destroyed = destroy;
		}

		/// <summary>Runs one frame of the given seconds; what is made during it starts in the next one.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			frames++;
			GameObject[] objs = Active().ToArray();
			MonoBehaviour[] scripts = objs.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach(MonoBehaviour m in scripts.Where(m => !m.started))
			{
				m.started = true;
				Call(m, "Start");
			}
			foreach(MonoBehaviour m in scripts.Where(m => m.gameObject.activeInHierarchy))
				Call(m, "Update");
			foreach(MonoBehaviour m in scripts)
				foreach(Routine r in m.routines.Where(r => r.frame < frames && clock >= r.until).ToArray())
					Resume(m, r);
			if(Time.deltaTime > 0)
			{
				foreach(MonoBehaviour m in scripts.Where(m => m.gameObject.activeInHierarchy))
					Call(m, "FixedUpdate");
				Physics(objs.Where(g => g.activeInHierarchy).ToArray());
			}
			foreach(var d in doomed.Where(d => d.at <= clock).ToArray())
			{
				doomed.Remove(d);
				if(d.obj != null)
					Remove(d.obj, true);
			}
			Input.pressed.Clear();
			if(nextLevel >= 0)
				Load(nextLevel);
		}

		/// <summary>Bodies move by their velocity; circles that start to overlap, or triggers that stay so, are told.</summary>
		static void Physics(GameObject[] objs)
		{
			foreach(Rigidbody2D body in objs.Select(g => g.rigidbody2D).Where(b => b != null))
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			Collider2D[] cs = Colliders(objs).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < cs.Length; i++)
				for(int j = i + 1; j < cs.Length; j++)
				{
					Collider2D a = cs[i], b = cs[j];
					if(Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					string message = !contacts.Contains((a, b)) ? (trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D") : trigger ? "OnTriggerStay2D" : null;
					if(message == null)
						continue;
					Send(a.gameObject, message, b);
					Send(b.gameObject, message, a);
				}
			contacts = now;
		}

		internal static IEnumerable<Collider2D> Colliders(IEnumerable<GameObject> objs) => objs.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null);

		internal static void Send(GameObject obj, string method, object value)
		{
			foreach(MonoBehaviour m in obj.components.OfType<MonoBehaviour>().ToArray())
				Call(m, method, value);
		}

		static void Call(MonoBehaviour m, string method, object value = null)
		{
			if(!methods.TryGetValue((m.GetType(), method), out MethodInfo f))
				methods[(m.GetType(), method)] = f = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				f?.Invoke(m, f.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch(TargetInvocationException e)
			{
				Report(m, e.InnerException);
			}
		}

		internal static void Resume(MonoBehaviour m, Routine r)
		{
			try
			{
				if(!r.steps.MoveNext())
				{
					m.routines.Remove(r);
					return;
				}
			}
			catch(Exception e)
			{
				m.routines.Remove(r);
				Report(m, e);
				return;
			}
			r.frame = frames;
			r.until = clock + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>A script that throws is reported once per script and message after each start; the frame goes on.</summary>
		static void Report(MonoBehaviour m, Exception e)
		{
			if(reported.Add(m.GetType().Name + e.Message))
				Debug.Log(m.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { R, KeypadEnter, LeftArrow, RightArrow, UpArrow, DownArrow, Space }

	/// <summary>The host sets axes, which keep their values, and presses keys and buttons, down in the next frame only.</summary>
	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> pressed = new HashSet<string>();
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void Press(string keyOrButton) => pressed.Add(keyOrButton);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
		public static bool GetButtonDown(string name) => pressed.Contains(name);
	}

	public static class Screen
	{
		public static int width;
		public static int height;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>Set by Quit, so the host can end.</summary>
		public static bool quit;
		public static void LoadLevel(int n) => Engine.LoadAtEndOfFrame(n);
		public static void Quit() => quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics2D
	{
		/// <summary>The nearest collider that the segment meets, one the origin lies in included; layers outside the mask are passed over.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach(Collider2D c in Engine.Colliders(Engine.Active()).Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector2 m = origin - (Vector2)c.transform.position;
				float b = m.x * d.x + m.y * d.y, k = m.x * m.x + m.y * m.y - c.radius * c.radius, disc = b * b - k;
				float t = k <= 0 ? 0 : disc < 0 ? -1 : -b - MathF.Sqrt(disc);
				if(t >= 0 && t <= distance && t < best)
				{
					best = t;
					hit.collider = c;
				}
			}
			return hit;
		}
	}
}
