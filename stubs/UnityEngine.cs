// Stand-in for the Unity engine (the Unity 4 scripting API): only the members that the game's scripts call,
// doing their work in memory so the scripts run for real. Nothing is rendered and no sound is heard.
// Engine.cs holds the host's side: scene builders, frames and input.
using System.Collections;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only the object passed is kept across loads; Unity, given a component, keeps its whole
		/// GameObject, while here a kept component leaves its GameObject to be removed.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => Engine.kept.Add(target);
	}

	public class GameObject : Object {
		public string tag;
		internal readonly List<Component> components = new();

		/// <summary>
		/// The second argument sets the tag here; Unity's constructor takes component types in that
		/// place instead.
		/// </summary>
		public GameObject(string name, string tag = "Untagged") {
			this.name = name;
			this.tag = tag;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Transform transform => GetComponent<Transform>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		/// <summary>
		/// Any tag string is looked up and one no object carries gives null here; Unity throws when
		/// the tag is not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Camera camera => GetComponent<Camera>();
		public GUIText guiText => GetComponent<GUIText>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			var running = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(running);
			Engine.Step(running);
		}

		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

		// Unity calls a script's messages by name, private ones too.
		internal void Send(string message) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Camera : Component {
		public float orthographicSize;
		public Color backgroundColor;

		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioSource : Component {
		bool on = true;

		public bool isPlaying { get; private set; }

		// Disabling a source stops it; enabling it again does not resume it.
		public bool enabled {
			get => on;
			set { on = value; isPlaying &= value; }
		}

		public void Play() => isPlaying = on;
		public void Pause() => isPlaying = false;
	}

	public class Texture : Object {
	}

	public class GUITexture : Component {
		public Texture texture;
		public Rect pixelInset;
		public bool enabled = true;
	}

	public class GUIText : Component {
		public string text;
	}

	public class GUIStyle {
		public int fontSize;
	}

	public class GUISkin {
		public GUIStyle button = new(), label = new();
	}

	/// <summary>One control drawn by the last frame's OnGUI pass, its rect in screen points from the top left.</summary>
	public record Control(string kind, string text, Rect rect);

	/// <summary>Immediate-mode GUI: every control is recorded, and a click presses the first control that holds it.</summary>
	public static class GUI {
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static readonly List<Control> drawn = new();
		internal static Rect? keyboard;
		static Vector2 origin;

		static Rect Place(Rect position) => new(position.x + origin.x, position.y + origin.y, position.width, position.height);

		static Rect Draw(string kind, string text, Rect rect) {
			drawn.Add(new Control(kind, text, rect));
			return rect;
		}

		static bool Clicked(Rect rect) {
			if (Engine.click is not Vector2 point || !rect.Contains(point))
				return false;
			Engine.click = null;
			return true;
		}

		public static bool Button(Rect position, string text) => Clicked(Draw("Button", text, Place(position)));
		public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
		public static void Label(Rect position, string text) => Draw("Label", text, Place(position));
		public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);

		// A click gives the field the keyboard; text typed while it has it replaces its content.
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			var rect = Place(position);
			if (Engine.typed != null && keyboard == rect) {
				text = Engine.typed.Length > maxLength ? Engine.typed.Substring(0, maxLength) : Engine.typed;
				Engine.typed = null;
			}
			if (Clicked(Draw("TextField", text, rect)))
				keyboard = rect;
			return text;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			Draw("Window", text, Place(clientRect));
			origin = new Vector2(clientRect.x, clientRect.y);
			func(id);
			origin = default;
			return clientRect;
		}
	}

	public enum KeyCode { Escape, Return, Space }

	public enum TouchPhase { Began, Stationary }

	public record struct Touch(Vector2 position, TouchPhase phase);

	public static class Input {
		public static Touch[] touches { get; internal set; } = [];
		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 here, where Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	/// <summary>Kept in memory and, where the host names a file, read from it at start and written to it on Save.</summary>
	public static class PlayerPrefs {
		internal static string file;
		static readonly Dictionary<string, object> values = new();

		public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;

		public static void Save() {
			if (file != null)
				File.WriteAllLines(file, values.Select(p => (p.Value is int ? "int " : "string ") + p.Key + " " + p.Value));
		}

		internal static void Load() {
			values.Clear();
			if (file == null || !File.Exists(file))
				return;
			foreach (var parts in File.ReadLines(file).Select(line => line.Split(' ', 3)))
				values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2]) : parts[2];
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.log.Add("" + message);
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		// A fixed step, 60 frames a second.
		public static float deltaTime => 1f / 60;
	}

	public static class Random {
		static readonly System.Random source = new();

		/// <summary>
		/// The result never reaches max here, since NextDouble stays below 1; Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) => Engine.pending = name;

		public static void Quit() {
			Engine.quit = true;
			PlayerPrefs.Save();
		}
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z);

	public record struct Color(float r, float g, float b) {
		public static Color white => new(1, 1, 1);
		public static Color black => new(0, 0, 0);
	}

	public record struct Rect(float x, float y, float width, float height) {
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}
}
