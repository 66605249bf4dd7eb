// A plain stand-in for the Unity engine (UnityEngine.dll), holding only the members that the game's
// scripts, the example and the tests call. Engine.Frame() is the host's player loop. There is no
// rendering, no collision detection and no body motion: the host sends the trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Vector3 here has only x and y, unlike Unity's Vector3, which also has z.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y;
		public Vector3(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion { }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public enum KeyCode { UpArrow, Mouse0 }

	public class Object
	{
		public string name;
		/// <summary>
		/// Only a null check: a destroyed object still tests true here, unlike Unity, where a
		/// destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object obj) => obj is not null;

		public static void Destroy(Object obj)
		{
			// Removal is immediate and only whole GameObjects go, unlike Unity, which destroys at
			// the end of the frame and can also remove a single component.
			Engine.objects.Remove(obj as GameObject);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			// The clone always starts active, unlike Unity, where a clone of an inactive object is
			// also inactive.
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.components = source.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			copy.components.ForEach(c => c.gameObject = copy);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public bool activeSelf { get; private set; } = true;
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}

		public static GameObject Find(string name) =>
			Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		// A body of mass 1: the force over one time step is added to the velocity.
		public void AddForce(Vector2 force)
		{
			velocity.x += force.x * Time.deltaTime;
			velocity.y += force.y * Time.deltaTime;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		internal void Call(string methodName, params object[] args)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			Engine.objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0)
				.Where(o => float.Hypot(o.transform.position.x - point.x, o.transform.position.y - point.y) <= radius)
				.Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c => c);
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new();
		public static HashSet<string> buttons = new();
		public static HashSet<KeyCode> keys = new();
		internal static HashSet<KeyCode> keysLastFrame = new();

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysLastFrame.Contains(key);
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed step, unlike Unity, where deltaTime inside Update varies from frame to frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool quitRequested;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine($"Application.LoadLevel(\"{name}\")");
		}

		public static void Quit()
		{
			quitRequested = true;
			Console.WriteLine("Application.Quit()");
		}
	}

	// The host: the objects of the scene, and the player loop that calls their scripts once a frame.
	public static class Engine
	{
		public static List<GameObject> objects = new();
		internal static List<(MonoBehaviour target, string methodName, float due)> invokes = new();

		public static void Frame()
		{
			var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			foreach (var script in scripts.Where(Live)) script.Call("FixedUpdate");
			foreach (var script in scripts.Where(Live)) script.Call("Update");
			foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				if (objects.Contains(invoke.target.gameObject)) invoke.target.Call(invoke.methodName);
			}
			Input.keysLastFrame = new(Input.keys);
			Time.time += Time.deltaTime;
		}

		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end;) Frame();
		}

		public static void Clear()
		{
			objects.Clear();
			invokes.Clear();
			Input.axes.Clear();
			Input.buttons.Clear();
			Input.keys.Clear();
			Input.keysLastFrame.Clear();
			Time.time = 0;
			Application.loadedLevelName = null;
			Application.quitRequested = false;
		}

		static bool Live(MonoBehaviour script) => script.gameObject.activeSelf && objects.Contains(script.gameObject);
	}
}
