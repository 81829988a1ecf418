// Stand-in for the Unity engine: only the members that src/ and example/ call. It runs the player
// loop for a host that builds its scenes and prefabs in code (Start, FixedUpdate, Update, coroutines,
// Invoke, OnGUI, deferred Destroy, scene loads); it renders nothing and has no physics.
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
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj)
		{
			if (Alive(obj)) Engine.destroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>Clones a GameObject with its children and components; references inside the
		/// original hierarchy are pointed at their clones.</summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree((GameObject)original, null, map);
			clone.name = original.name + "(Clone)";
			foreach (var component in map.Values.OfType<Component>())
				foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
					if (field.GetValue(component) is Object value && map.TryGetValue(value, out var copy))
						field.SetValue(component, copy);
			return clone;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(original.name) { tag = original.tag, active = original.active };
			clone.components.Clear();
			map[original] = clone;
			foreach (var component in original.components)
			{
				var copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
				map[component] = copy;
			}
			clone.transform = (Transform)map[original.transform];
			clone.transform.children = new List<Transform>();
			clone.transform.parent = parent;
			foreach (var child in original.transform.children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component;
			Screen.constructing = true;
			try { component = new T(); }
			finally { Screen.constructing = false; }
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		/// <summary>
		/// Inactive children are included here, unlike Unity, whose parameterless
		/// GetComponentsInChildren skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() =>
			GetComponents<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

		/// <summary>
		/// A message that no component receives is silently dropped here, and a receiver's
		/// exception is only printed. Unity's SendMessage with this overload requires a receiver
		/// and logs an error when none has the method.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var component in components.ToArray())
				Engine.Call(component, methodName, value);
		}

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws for a tag not
		/// defined in its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is a plain field here, so moving a parent does not move its children, unlike
		/// Unity's world-space position.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index) => children[index];
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			var running = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(running);
			running.Step();
		}

		public void Invoke(string methodName, float time) => StartCoroutine(CallLater(methodName, time));

		IEnumerator CallLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>The host's side: the scenes it registers, the objects of the loaded scene, key
	/// input and the player loop.</summary>
	public static class Engine
	{
		public static List<Action> scenes = new List<Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static int scene = -1;
		public static bool quit;
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static int sceneToLoad = -1;
		static HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
		static float fixedTime;
		static int frame;
		// Scaled time counted in frames of 1/60 s, so that waits end on the frame they are due.
		static double ticks;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until;
			public int frame;

			public void Step()
			{
				frame = Engine.frame;
				// A routine ends here only when its owner is destroyed; in Unity, deactivating the
				// owner's object also stops its coroutines.
				if (owner == null || !steps.MoveNext())
					routines.Remove(this);
				else
					until = steps.Current is WaitForSeconds wait ? ticks + wait.seconds * 60 : 0;
			}
		}

		/// <summary>The key is released in the next frame.</summary>
		public static void ReleaseKey(KeyCode key) => keysReleased.Add(key);

		/// <summary>
		/// Only Start, FixedUpdate, Update, coroutines and OnGUI run here; Unity also calls Awake,
		/// OnEnable and LateUpdate.
		/// </summary>
		public static void Frame()
		{
			frame++;
			(keysUp, keysReleased) = (keysReleased, new HashSet<KeyCode>());
			Time.deltaTime = Time.timeScale / 60f;
			ticks += Time.timeScale;
			foreach (var behaviour in Behaviours(false))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
				foreach (var behaviour in Behaviours(true))
					Call(behaviour, "FixedUpdate");
			foreach (var behaviour in Behaviours(true))
				Call(behaviour, "Update");
			foreach (var routine in routines.ToArray())
				if (routine.frame != frame && routine.until <= ticks)
					routine.Step();
			GUI.drawn.Clear();
			foreach (var behaviour in Behaviours(true))
				Call(behaviour, "OnGUI");
			foreach (var obj in destroyQueue.ToArray())
				Kill(obj);
			destroyQueue.Clear();
			if (sceneToLoad >= 0)
			{
				objects.ToList().ForEach(Kill);
				scene = sceneToLoad;
				sceneToLoad = -1;
				scenes[scene]();
			}
		}

		static MonoBehaviour[] Behaviours(bool started) =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.started == started).ToArray();

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				objects.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
				gameObject.transform.children.ToList().ForEach(child => Kill(child.gameObject));
				gameObject.transform.parent = null;
			}
		}

		internal static void Call(object target, string methodName, params object[] args)
		{
			var method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			// As in Unity, an exception in a script is logged and the loop goes on.
			try
			{
				method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
			}
			catch (Exception e)
			{
				Console.WriteLine($"exception in {target.GetType().Name}.{methodName}: {e.Message}");
			}
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Registers an asset by its name; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void Add(Object asset)
		{
			assets[asset.name] = asset;
			if (asset is GameObject prefab)
				foreach (var part in prefab.GetComponentsInChildren<Transform>())
					Engine.objects.Remove(part.gameObject);
		}

		public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;
		public static Object Load(string path, Type systemTypeInstance) => Load(path) is var asset && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to Android here, whereas Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void LoadLevel(int index) => Engine.sceneToLoad = index;
		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public enum RuntimePlatform { Android }
	public enum ScreenOrientation { Portrait, Landscape }
	public enum KeyCode { Escape }

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Screen
	{
		// As Unity, the size is refused to a behaviour's constructor and field initializers.
		internal static bool constructing;
		/// <summary>
		/// A fixed 1280 by 720 here, unlike Unity, which gives the actual screen size.
		/// </summary>
		public static int width => Size("width", 1280);
		public static int height => Size("height", 720);
		static int Size(string name, int value) =>
			constructing ? throw new InvalidOperationException($"Screen.{name} is not allowed in a MonoBehaviour constructor or field initializer") : value;
		public static ScreenOrientation orientation;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int number ? number : 0;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var value) && value is string text ? text : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop here, whereas in Unity it turns false when the clip
		/// finishes.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + name);
		}

		public void Stop() => isPlaying = false;
	}

	public class Collider2D : Component { }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class Sprite : Object { }
	public class Texture : Object { }

	public class GUIText : Component
	{
		public string text;
		public int fontSize;
	}

	/// <summary>Records what OnGUI draws in this frame.</summary>
	public static class GUI
	{
		public static List<string> drawn = new List<string>();
		public static void DrawTexture(Rect position, Texture image) => drawn.Add($"texture {image.name} {position}");

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			drawn.Add($"scroll view {position} over {viewRect}");
			return scrollPosition;
		}

		public static void EndScrollView() => drawn.Add("end of scroll view");
		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add($"label {position} size {style.fontSize}: {text}");
	}

	public class GUIStyle
	{
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState { public Color textColor; }
	public class ExecuteInEditMode : Attribute { }

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero = new Vector2();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion { }

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}
}

namespace UnityEngine.UI
{
	public class Text : GUIText { }
}
