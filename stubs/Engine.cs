// Stand-in for the Unity engine, not Unity itself: objects, components, the player loop and plain
// sphere physics, with only the members that src/, play/ and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// This stub clones only GameObjects, and any other Object throws InvalidCastException;
			// Unity's Instantiate also clones components and other objects.
			var from = (GameObject)original;
			var clone = new GameObject(from.name + "(Clone)") { tag = from.tag };
			clone.SetActive(from.activeSelf);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in from.components.Skip(1))
				clone.components.Add(c.CloneTo(clone));
			return clone;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			// This stub casts to GameObject, so destroying a component throws, whereas Unity's
			// Destroy removes just that component.
			Engine.doomed.Add(((GameObject)obj, Time.now + t));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool dead;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// This stub only sets the flag, whereas Unity also calls OnEnable or OnDisable on the
			// object's scripts.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

		internal void Send(string message, object arg)
		{
			foreach (var b in GetComponents<MonoBehaviour>())
				b.Send(message, arg);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CloneTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield at once; the player loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add(routine);
		}

		public static void print(object message)
		{
			Console.Error.WriteLine(message);
		}

		/// <summary>Calls a message method by name, private ones too, as Unity does.</summary>
		internal void Send(string message, params object[] args)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class WaitForSeconds
	{
		internal double until;

		public WaitForSeconds(float seconds)
		{
			until = Time.now + seconds;
		}
	}

	public class Transform : Component
	{
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		Vector3 local;

		/// <summary>Keeps the world position, as Unity's setter does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set { var p = position; parentTransform = value; position = p; }
		}

		public Vector3 position
		{
			// This stub adds the parent's position only, whereas Unity also applies the parent's
			// rotation and scale.
			get => parentTransform == null ? local : parentTransform.position + local;
			set => local = parentTransform == null ? value : value - parentTransform.position;
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	/// <summary>
	/// The player loop. Each frame: Awake, Start, Update, coroutines, physics, OnGUI; then destroyed
	/// objects leave and a pending LoadLevel takes effect through the build hook.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<int> build;
		public static string tap;
		public static List<string> drawn = new List<string>();
		public static bool quit;
		internal static List<IEnumerator> routines = new List<IEnumerator>();
		internal static List<(GameObject gameObject, double at)> doomed = new List<(GameObject, double)>();
		internal static int? pending;
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

		public static void Load(int level)
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			pending = null;
			Application.loadedLevel = level;
			Console.WriteLine("scene " + level);
			build(level);
		}

		static List<MonoBehaviour> Scripts() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

		/// <summary>Runs one frame; true when it ended by loading a scene.</summary>
		public static bool Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (var b in Scripts())
				if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
			foreach (var b in Scripts())
				if (b.enabled && !b.started) { b.started = true; b.Send("Start"); }
			foreach (var b in Scripts())
				if (b.started && b.isActiveAndEnabled) b.Send("Update");
			foreach (var r in routines.ToList())
			{
				if (r.Current is WaitForSeconds w && Time.now < w.until - 1e-4) continue;
				if (!r.MoveNext()) routines.Remove(r);
			}
			Physics();
			drawn.Clear();
			foreach (var b in Scripts())
				if (b.started && b.isActiveAndEnabled) b.Send("OnGUI");
			tap = null;
			foreach (var d in doomed.Where(d => Time.now >= d.at - 1e-4).ToList())
			{
				d.gameObject.dead = true;
				doomed.Remove(d);
			}
			objects.RemoveAll(Dead);
			if (pending is not int level) return false;
			Load(level);
			return true;
		}

		static bool Dead(GameObject o) => o.dead || (o.transform.parent != null && Dead(o.transform.parent.gameObject));

		static void Physics()
		{
			var live = objects.Where(o => o.activeInHierarchy).ToList();
			foreach (var body in live.SelectMany(o => o.GetComponents<Rigidbody>()))
				body.transform.position += body.velocity * Time.deltaTime;
			var colliders = live.SelectMany(o => o.GetComponents<SphereCollider>()).ToList();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.Send("OnTriggerEnter", b);
						b.gameObject.Send("OnTriggerEnter", a);
					}
					else
					{
						a.gameObject.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.gameObject.Send("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			// This stub sends an exit only for trigger pairs, so colliding bodies get no
			// OnCollisionExit, and it sends no Stay messages, both of which Unity does.
			foreach (var (a, b) in touching.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
			{
				a.gameObject.Send("OnTriggerExit", b);
				b.gameObject.Send("OnTriggerExit", a);
			}
			touching = now;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ParticleSystem : Component
	{
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>The first active, enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound " + clip.name);
		}
	}
}
