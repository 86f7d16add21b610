// Stand-in for the Unity engine: objects, their components and what the scripts ask of them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Puts a copy of a GameObject into the level: its components with their field values,
		/// and its children; the copy's references to the original's own parts point at the copy's.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = Copy((GameObject)original, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component c in map.Values.OfType<MonoBehaviour>())
				for(System.Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach(var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if(f.GetValue(c) is object v && map.TryGetValue(v, out object mine))
							f.SetValue(c, mine);
			return copy;
		}

		static GameObject Copy(GameObject o, Dictionary<object, object> map)
		{
			var g = new GameObject(o.name) { tag = o.tag, layer = o.layer, activeSelf = o.activeSelf };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localScale = o.transform.localScale;
			g.transform.eulerAngles = o.transform.eulerAngles;
			foreach(Component c in o.components.Skip(1))
				map[c] = g.Add(c.Clone());
			foreach(Transform child in o.transform.children)
				Copy(child.gameObject, map).transform.parent = g.transform;
			return g;
		}

		/// <summary>Removes a GameObject from the level at the end of the frame, or t scaled seconds later.</summary>
		public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add(((GameObject)obj, Engine.clock + t));
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal Transform own;
		internal List<Component> components = new List<Component>();

		/// <summary>A new object enters the current level.</summary>
		public GameObject(string name)
		{
			this.name = name;
			own = Add(new Transform());
			Engine.level.Add(this);
		}

		/// <summary>Throws once the object is destroyed, as the engine does.</summary>
		public Transform transform => destroyed ? throw new System.InvalidOperationException(name + " has been destroyed") : own;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string t) => tag == t;
		public T AddComponent<T>() where T : Component, new() => Add(new T());
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SendMessage(string method, object value = null) => Engine.Send(this, method, value);

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Keeps this object and its children out of the level, as a template (a prefab).</summary>
		public GameObject AsPrefab()
		{
			Engine.Remove(this);
			return this;
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	/// <summary>Position, scale and rotation; children follow their parent's position only.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 euler;
		Transform up;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => up;
			set
			{
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}

		/// <summary>Each angle reads back within 0 to 360.</summary>
		public Vector3 eulerAngles
		{
			get => euler;
			set => euler = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360);
		}

		public Quaternion rotation
		{
			get => new Quaternion { eulerAngles = euler };
			set => eulerAngles = value.eulerAngles;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		/// <summary>Runs the coroutine to its first yield now, and on from there in later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Routine { steps = routine };
			routines.Add(r);
			Engine.Resume(this, r);
		}

		public static void print(object message) => Debug.Log(message);

		internal override Component Clone()
		{
			var m = (MonoBehaviour)base.Clone();
			m.started = false;
			m.routines = new List<Routine>();
			return m;
		}
	}

	internal class Routine
	{
		public IEnumerator steps;
		public double until;
		public int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
	}

	public enum ForceMode2D { Impulse }

	/// <summary>A circle collider.</summary>
	public class Collider2D : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class SpriteRenderer : Component
	{
		public int sortingOrder;
		public Color color = new Color(1, 1, 1);
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
	}

	/// <summary>Keeps the parameters set, for reading back.</summary>
	public class Animator : Component
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public float GetFloat(string name) => Get<float>(name);
		public bool GetBool(string name) => Get<bool>(name);
		public int GetInteger(string name) => Get<int>(name);
		T Get<T>(string name) => parameters.TryGetValue(name, out object v) ? (T)v : default;

		internal override Component Clone()
		{
			var a = (Animator)base.Clone();
			a.parameters = new Dictionary<string, object>();
			return a;
		}
	}

	/// <summary>Plays nothing; keeps the clips it was asked to play.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip, float volume = 1) => played.Add(clip);
		public void Play() => played.Add(clip);

		internal override Component Clone()
		{
			var a = (AudioSource)base.Clone();
			a.played = new List<AudioClip>();
			return a;
		}
	}
}
