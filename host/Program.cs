// The console host: plays Unity's part. It builds the game's three scenes in code, as their scene files would
// hold them (art is a blank placeholder texture named after the field it fills), and runs the frames from
// commands typed one a line, printing the screen after each.
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main() {
		// Show formats times with "0.00" and rects with "0.#" in the current culture, so the
		// invariant culture keeps a point as the decimal sign whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start("playerprefs.txt");
		Console.WriteLine(Show());
		string line;
		// Ends when input runs out or once a frame has quit the game; either way the prefs are
		// then written to the file named above.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Do(line));
		PlayerPrefs.Save();
	}

	/// <summary>Registers the scene builders and loads the first scene, reading the prefs from the file, if named.</summary>
	public static void Start(string prefsFile = null) {
		Engine.scenes["Splash"] = BuildSplash;
		Engine.scenes["MainMenu"] = BuildMainMenu;
		Engine.scenes["Scene01"] = BuildScene01;
		Engine.Begin("Splash", prefsFile);
	}

	/// <summary>Runs one command: wait S, click X Y, type TEXT, touch X Y [X Y], release or key NAME.</summary>
	public static string Do(string line) {
		// Runs of spaces count as one, and a blank line gives no words, so FirstOrDefault yields
		// null and falls to the unknown-command case.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
		// Every accepted command but wait advances exactly one frame, and that frame clears the
		// click, typed text and key it was given.
		int frames = 1;
		try {
			switch (words.FirstOrDefault()) {
			// Seconds become frames at the fixed step of 1/60 s: wait 2.5 gives 150 frames, wait
			// 0.1 gives 6, and wait 0 still runs one.
			case "wait": frames = Math.Max(1, (int)Math.Round(Number(1) / Time.deltaTime)); break;
			case "click": Engine.click = new Vector2(Number(1), Number(2)); break;
			case "type": Engine.typed = string.Join(' ', words.Skip(1)); break;
			case "touch":
				// Four or more numbers make two fingers; exactly three fails on the fourth index
				// and is reported as unknown.
				Engine.fingers = words.Length > 3 ? [new(Number(1), Number(2)), new(Number(3), Number(4))] : [new(Number(1), Number(2))];
				break;
			case "release": Engine.fingers = []; break;
			// The name is matched ignoring case; a name KeyCode lacks throws ArgumentException,
			// which is caught below.
			case "key": Engine.key = Enum.Parse<KeyCode>(words[1], true); break;
			default: return "unknown command: " + line;
			}
		}
		catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException) {
			return "unknown command: " + line;
		}
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Frame();
		return Show();
	}

	/// <summary>The scene and time, the enabled GUITextures, GUITexts, audio sources and the last frame's controls.</summary>
	public static string Show() {
		// Camera.main looks up the object tagged MainCamera, so the background is left out in a
		// scene whose camera is untagged.
		var lines = new List<string> { $"{Application.loadedLevelName} at {Time.time:0.00} s" + (Camera.main is Camera camera ? ", background " + camera.backgroundColor : "") };
		foreach (var o in Engine.objects) {
			// Disabled GUITextures are hidden, while every GUIText and AudioSource is listed with
			// its state.
			if (o.guiTexture is GUITexture picture && picture.enabled)
				lines.Add($"GUITexture {o.name}: {picture.texture?.name} {Format(picture.pixelInset)} at {Format(o.transform.position)}");
			if (o.GetComponent<GUIText>() is GUIText text)
				lines.Add($"GUIText {o.name}: {text.text}");
			if (o.audio is AudioSource sound)
				lines.Add($"AudioSource {o.name}: " + (sound.enabled ? "enabled" : "disabled") + (sound.isPlaying ? ", playing" : ""));
		}
		// GUI.drawn holds only the controls of the second OnGUI pass of the last frame.
		lines.AddRange(GUI.drawn.Select(c => $"{c.kind} \"{c.text}\" {Format(c.rect)}"));
		if (Engine.quit)
			lines.Add("quit");
		return string.Join(Environment.NewLine, lines);
	}

	static string Format(Vector3 p) => $"({p.x}, {p.y}, {p.z})";

	static string Format(Rect r) => $"({r.x:0.#}, {r.y:0.#}, {r.width:0.#}, {r.height:0.#})";

	static Texture Art(string field) => new Texture { name = field };

	static GameObject Picture(string name, Texture texture) {
		var picture = new GameObject(name);
		picture.AddComponent<GUITexture>().texture = texture;
		return picture;
	}

	static GameObject Sound(string name, string tag) {
		var sound = new GameObject(name, tag);
		sound.AddComponent<AudioSource>();
		return sound;
	}

	static void BuildSplash() {
		new GameObject("Main Camera", "MainCamera").AddComponent<Camera>();
		var splash = new GameObject("SplashScreens").AddComponent<SplashScreens>();
		splash.companyLogo = Picture("CompanyLogo", Art("companyLogo"));
		splash.gameLogo = Picture("GameLogo", Art("gameLogo"));
		// Both logos start at (0.5, 1.5, 0); the splash test expects each to reach y 0.5 in turn.
		splash.companyLogo.transform.position = splash.gameLogo.transform.position = new Vector3(0.5f, 1.5f, 0);
		splash.BGSound = Sound("BGSound", "BGSOUND");
		splash.SlapSound = Sound("SlapSound", "SLAP");
		splash.ClimaxSound = Sound("ClimaxSound", "CLIMAX");
	}

	static void BuildMainMenu() {
		// This camera has no MainCamera tag, so Camera.main is null in the menu scene and Show
		// prints no background.
		new GameObject("Main Camera").AddComponent<Camera>();
		var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.guiStyle = new GUIStyle();
		menu.howTexture = Art("howTexture");
		menu.menuTexture = Art("menuTexture");
		menu.background = Picture("Background", menu.menuTexture);
	}

	static void BuildScene01() {
		// The match script sits on the camera object, which is where the tests look it up by the
		// name Main Camera.
		var camera = new GameObject("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		var match = camera.AddComponent<MainScript>();
		match.guiSkin = new GUISkin();
		match.guistyle = new GUIStyle();
		match.btnTexture = Art("btnTexture");
		match.leftIdle = Art("leftIdle");
		match.leftSlap = Art("leftSlap");
		match.leftLost = Art("leftLost");
		match.rightIdle = Art("rightIdle");
		match.rightSlap = Art("rightSlap");
		match.rightLost = Art("rightLost");
		match.Background = Picture("Background", Art("Background"));
		match.LeftButton = Picture("LeftButton", match.btnTexture);
		match.RightButton = Picture("RightButton", match.btnTexture);
		match.LeftPlayer = Picture("LeftPlayer", match.leftIdle);
		match.RightPlayer = Picture("RightPlayer", match.rightIdle);
		match.RightPlayer.transform.position = new Vector3(0, 0, 5);
		var hud = new GameObject("HUD");
		hud.AddComponent<GUIText>();
		hud.AddComponent<GUIScript>().mainCamera = camera.GetComponent<Camera>();
	}
}
