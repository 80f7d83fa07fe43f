// Stand-in for the Unity player's loop, the host's side of the engine stand-in: scenes are built by the host's
// builders, frames run one at a time, and the input of the next frame is set here.
using System.Collections;

namespace UnityEngine {

	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new();
		public static readonly List<GameObject> objects = new();
		public static readonly List<string> log = new();
		public static bool quit { get; internal set; }

		// The next frame's input: fingers held (screen points, bottom-left origin), a key, a click at a GUI point
		// (top-left origin) and text typed into the field that has the keyboard.
		public static Vector2[] fingers = [];
		public static KeyCode? key;
		public static Vector2? click;
		public static string typed;

		internal static readonly HashSet<Object> kept = new();
		internal static readonly List<Routine> routines = new();
		internal static string pending;
		internal static long frames;
		static Vector2[] held = [];

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wakeAt;
		}

		/// <summary>Starts anew from the first scene: objects, time, input and prefs (read from the file, if named).</summary>
		public static void Begin(string first, string prefsFile = null) {
			objects.Clear();
			kept.Clear();
			routines.Clear();
			log.Clear();
			Time.time = 0;
			quit = false;
			fingers = held = [];
			key = null;
			click = null;
			typed = null;
			GUI.keyboard = null;
			PlayerPrefs.file = prefsFile;
			PlayerPrefs.Load();
			LoadLevel(first);
		}

		/// <summary>One frame: Start for new scripts, Update, coroutines, OnGUI, then a pending level load.</summary>
		public static void Frame() {
			frames++;
			Time.time += Time.deltaTime;
			Input.touches = fingers.Select(p => new Touch(p, held.Contains(p) ? TouchPhase.Stationary : TouchPhase.Began)).ToArray();
			var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var script in scripts.Where(s => !s.started)) {
				script.started = true;
				script.Send("Start");
			}
			foreach (var script in scripts)
				script.Send("Update");
			foreach (var routine in routines.Where(r => Time.time >= r.wakeAt).ToList())
				Step(routine);
			// As in Unity, OnGUI runs once for the frame's input event, then again to repaint what it changed.
			for (int pass = 0; pass < 2; pass++) {
				GUI.drawn.Clear();
				foreach (var script in scripts)
					script.Send("OnGUI");
				click = null;
				typed = null;
			}
			held = fingers;
			key = null;
			if (pending != null)
				LoadLevel(pending);
		}

		// Runs a coroutine to its next yield: 0 waits a frame, WaitForSeconds waits game time.
		internal static void Step(Routine routine) {
			if (routine.steps.MoveNext())
				routine.wakeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
			else
				routines.Remove(routine);
		}

		// Every object not kept goes, the scene's builder makes the new ones, and their scripts get Awake.
		static void LoadLevel(string name) {
			objects.RemoveAll(o => !kept.Contains(o));
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			int before = objects.Count;
			pending = null;
			Application.loadedLevelName = name;
			scenes[name]();
			foreach (var script in objects.Skip(before).SelectMany(o => o.components).OfType<MonoBehaviour>())
				script.Send("Awake");
		}
	}
}
