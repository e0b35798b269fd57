// Stand-in for the Unity 4 engine (namespace UnityEngine). Unity is not rebuilt: this is a plain
// object model with Unity's lifecycle, frames, scene loading and the few values and components
// that the game's scripts call, so that they run on .NET. Nothing is drawn, played or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool gone { get { return destroyed; } }

		public static implicit operator bool(Object exists)
		{
			return (object)exists != null && !exists.gone;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		/// <summary>
		/// Only a GameObject can be passed: a component fails the cast here, unlike Unity, which
		/// then destroys just that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform { go = this };
			components.Add(transform);
		}

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			if (!value)
			{
				Engine.Disable(this);
			}
			active = value;
			if (value && activeInHierarchy)
			{
				Engine.Enable(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.go = this;
			components.Add(component);
			if (!Engine.building && Engine.objects.Contains(this) && activeInHierarchy)
			{
				Engine.Awake(component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (Engine.Call(this, methodName) == 0 && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.gone);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		internal override bool gone { get { return destroyed || go.gone; } }

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return go.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(new Engine.Routine { owner = this, body = routine });
		}

		public void StartCoroutine(string methodName)
		{
			Engine.Send(this, methodName, new object[0]);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		// As in Unity, two vectors closer than 1e-5 are equal.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).numerics.LengthSquared() < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return numerics.GetHashCode(); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}

		internal N.Vector3 numerics { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion
	{
		const float Deg = 180f / (float)Math.PI;
		internal N.Quaternion q;

		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

		// Unity's order: Z first, then X, then Y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y / Deg, x / Deg, z / Deg) };
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			N.Vector3 f = N.Vector3.Normalize(forward.numerics);
			return Euler(-(float)Math.Asin(f.Y) * Deg, (float)Math.Atan2(f.X, f.Z) * Deg, 0f);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)) };
		}

		public Vector3 eulerAngles
		{
			get
			{
				float x = (float)Math.Asin(Math.Clamp(2f * (q.W * q.X - q.Y * q.Z), -1f, 1f));
				float y = (float)Math.Atan2(2f * (q.X * q.Z + q.W * q.Y), 1f - 2f * (q.X * q.X + q.Y * q.Y));
				float z = (float)Math.Atan2(2f * (q.X * q.Y + q.W * q.Z), 1f - 2f * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Angle(x * Deg), Angle(y * Deg), Angle(z * Deg));
			}
		}

		static float Angle(float degrees)
		{
			return (degrees % 360f + 360f) % 360f;
		}

		internal Quaternion Inverse()
		{
			return new Quaternion { q = N.Quaternion.Inverse(q) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator *(Quaternion a, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.numerics, a.q)); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color green { get { return new Color { g = 1f, a = 1f }; } }
		public static Color red { get { return new Color { r = 1f, a = 1f }; } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}

		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1024 by 768, unlike Unity, which reports the real window
		/// size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.order.IndexOf(Engine.loaded); } }

		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { Engine.pending = Engine.order[index]; }
		/// <summary>
		/// This works the same as LoadLevel and returns nothing, unlike Unity, which returns an
		/// AsyncOperation and loads in the background.
		/// </summary>
		public static void LoadLevelAsync(string name) { Engine.pending = name; }

		public static void OpenURL(string url)
		{
			// The address is only written to the console, unlike Unity, which opens it in the
			// browser.
			Debug.Log("Open URL: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// Saved settings, kept in a file so that they last from one start to the next. The path is
	// PLAYERPREFS from the environment, else PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		public static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
		static readonly SortedDictionary<string, string> prefs = Load();

		static SortedDictionary<string, string> Load()
		{
			var loaded = new SortedDictionary<string, string>(StringComparer.Ordinal);
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
				{
					loaded[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
			}
			return loaded;
		}

		static void Set(string key, string value)
		{
			if (value == null)
			{
				prefs.Remove(key);
			}
			else
			{
				prefs[key] = value;
			}
			// Every change is written to the file at once, unlike Unity, which writes prefs on
			// Save or on quit.
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return HasKey(key) && int.TryParse(prefs[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			float value;
			return HasKey(key) && float.TryParse(prefs[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { Set(key, null); }

		public static void DeleteAll()
		{
			prefs.Clear();
			Save();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Reads file paths and file: addresses; this machine has no network, so any other address ends
	// at once with an error.
	public class WWW
	{
		public string error;
		public Texture2D texture;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path))
			{
				texture = new Texture2D { name = path };
			}
			else
			{
				error = "cannot load " + url + ": there is no network here";
			}
		}

		public bool isDone { get { return true; } }

		// A file read here holds nothing open.
		public void Dispose() { }
	}

	public class Texture2D : Object { }

	public class Material
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class Collider : Behaviour { }

	public class Collision { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;

		/// <summary>
		/// Nothing is played here, unlike Unity's AudioSource, which plays the clip. PlayOneShot
		/// ignores its clip and volume as well.
		/// </summary>
		public void Play() { }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		internal AnimationClip clip;
	}

	// Clips by name; a clip "plays" for its length in scaled time.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string first;
		float playingUntil = -1f;

		public void AddClip(AnimationClip clip, string newName)
		{
			first = first ?? newName;
			states[newName] = new AnimationState { clip = clip };
		}

		public AnimationState this[string name] { get { return states[name]; } }

		public AnimationClip GetClip(string name) { return states[name].clip; }

		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void Play() { CrossFade(first); }

		public void CrossFade(string animation)
		{
			// The state's speed is not used: a clip counts as playing for its full length whatever
			// the speed, unlike Unity, where speed scales the play time.
			playingUntil = Time.time + states[animation].clip.length;
		}

		public void Stop() { playingUntil = -1f; }

		internal override Component Copy()
		{
			var copy = (Animation)base.Copy();
			copy.states = states.ToDictionary(s => s.Key, s => new AnimationState { clip = s.Value.clip });
			return copy;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject camera = Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy);
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		// A pinhole camera with a 60 degree vertical field of view.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.rotation.Inverse() * (position - transform.position);
			float focal = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
			return new Vector3(Screen.width / 2f + local.x * focal / local.z, Screen.height / 2f + local.y * focal / local.z, local.z);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// This does nothing, unlike Unity, where Play starts emitting particles.
		/// </summary>
		public void Play() { }
	}

	// What Unity itself does: scenes, frames, messages, coroutines. The host drives it.
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> order = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<GameObject> destroying = new List<GameObject>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();
		static int frame;
		internal static bool building;
		internal static string pending;
		internal static string loaded;
		public static bool quit;

		// Registers a scene in build order with the builder that makes its objects.
		public static void Scene(string name, Action builder)
		{
			scenes[name] = builder;
			order.Add(name);
		}

		// Keeps an object of the scene being built as a prefab: not live until instantiated.
		public static void Prefab(GameObject prefab)
		{
			objects.RemoveAll(g => Under(g, prefab));
		}

		public static void Press(KeyCode key)
		{
			Input.pressed.Add(key);
		}

		public static void Load(string name)
		{
			objects.Where(g => g.transform.parent == null).ToList().ForEach(Disable);
			objects.ForEach(g => g.destroyed = true);
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			loaded = name;
			Debug.Log("[scene " + name + "]");
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject g in objects.ToList())
			{
				if (g.activeInHierarchy)
				{
					g.components.ForEach(c => Awake(c as MonoBehaviour));
				}
			}
		}

		public static void Frame(float dt)
		{
			frame++;
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start", new object[0]);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
			{
				Send(b, "Update", new object[0]);
			}
			foreach (var due in invokes.Where(i => Time.time >= i.Item3).ToList())
			{
				invokes.Remove(due);
				if (due.Item1)
				{
					Send(due.Item1, due.Item2, new object[0]);
				}
			}
			foreach (Routine r in routines.ToList())
			{
				if (r.frame < frame && Time.time >= r.until)
				{
					Step(r);
				}
			}
			foreach (GameObject g in destroying.ToList())
			{
				objects.Where(o => Under(o, g)).ToList().ForEach(o => o.destroyed = true);
				objects.RemoveAll(o => Under(o, g));
			}
			destroying.Clear();
			Input.down.Clear();
			if (pending != null)
			{
				string next = pending;
				pending = null;
				Load(next);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeInHierarchy && !g.gone)
				.SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.awoken && b.enabled).ToList();
		}

		// Calls a method by name on every script of the object, as SendMessage does: args are
		// converted to the parameter types, and a method that returns IEnumerator is started as a
		// coroutine. Returns how many scripts received it.
		public static int Call(GameObject target, string method, params object[] args)
		{
			return target.components.OfType<MonoBehaviour>().ToList().Count(b => Send(b, method, args));
		}

		internal static bool Send(MonoBehaviour b, string method, object[] args)
		{
			var key = Tuple.Create(b.GetType(), method);
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == method).OrderByDescending(m => m.GetParameters().Length).ToArray();
				methods[key] = found;
			}
			MethodInfo target = found.FirstOrDefault(m => m.GetParameters().Skip(args.Length).All(p => p.IsOptional));
			if (target == null)
			{
				return false;
			}
			ParameterInfo[] ps = target.GetParameters();
			object[] values = ps.Select((p, i) => i >= args.Length ? p.DefaultValue : Convert(args[i], p.ParameterType)).ToArray();
			try
			{
				IEnumerator routine = target.Invoke(b, values) as IEnumerator;
				if (routine != null)
				{
					b.StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static object Convert(object value, Type type)
		{
			string text = value as string;
			if (text == null || type == typeof(string) || type == typeof(object))
			{
				return value;
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, text, true);
			}
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b != null && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake", new object[0]);
				if (b.enabled)
				{
					Send(b, "OnEnable", new object[0]);
				}
			}
		}

		internal static void Enable(GameObject g)
		{
			foreach (Component c in g.components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled)
				{
					Send(b, "OnEnable", new object[0]);
				}
				Awake(b);
			}
			g.transform.children.Where(t => t.gameObject.active).ToList().ForEach(t => Enable(t.gameObject));
		}

		internal static void Disable(GameObject g)
		{
			if (!g.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled))
			{
				Send(b, "OnDisable", new object[0]);
			}
			g.transform.children.ToList().ForEach(t => Disable(t.gameObject));
		}

		static bool Under(GameObject o, GameObject root)
		{
			for (Transform t = o.transform; t != null; t = t.parent)
			{
				if (t == root.transform)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// No OnDestroy message is sent, here or when a scene is unloaded, unlike Unity, which
		/// calls OnDestroy on the scripts of a destroyed object.
		/// </summary>
		internal static void Destroy(GameObject g)
		{
			Disable(g);
			destroying.Add(g);
		}

		internal static void Run(Routine r)
		{
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			r.frame = frame;
			try
			{
				if (!r.owner || !r.body.MoveNext())
				{
					routines.Remove(r);
					return;
				}
			}
			catch (Exception e)
			{
				routines.Remove(r);
				Debug.LogError(e);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0f : Time.time + wait.seconds;
		}

		// Unity's Instantiate: the object with its children and components, field values copied;
		// the clone's scripts get Awake and OnEnable at once.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copies = new Dictionary<Component, Component>();
			GameObject copy = CloneTree(source, null, copies);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour>().ToList())
			{
				if (b.gameObject.activeInHierarchy)
				{
					Awake(b);
				}
			}
			return original is GameObject ? (Object)copy : copies[(Component)original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Component, Component> copies)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component k = c.Copy();
				k.go = copy;
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null)
				{
					b.awoken = b.started = false;
				}
				copy.components.Add(k);
				copies[c] = k;
			}
			source.transform.children.ForEach(t => CloneTree(t.gameObject, copy.transform, copies));
			return copy;
		}
	}
}
