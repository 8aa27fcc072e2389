// The host: does the Unity engine's and the scenes' part for the game's scripts. It builds the two
// scenes with every public field wired, runs frames, and turns typed commands into the touches,
// tilts, keys and button presses of a player, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the menu and game scenes in code, setting each script's public fields, then plays them
/// through a loop of typed commands. Start registers the two builders and loads a scene. Run turns
/// one command into input, a message or a trigger meeting, advances Engine frames and prints the
/// screen. The builders share static fields with Print: Reset refills the panel and button lists on
/// every build. The player, health bar and background renderer are read only while main is set, and
/// only the game scene sets it.
/// </summary>
public static class Host
{
	/// <summary>
	/// Printed for an unknown command, or when a number or key name fails to parse.
	/// </summary>
	const string Usage = "commands: frames N, tap, tilt Y, key Escape, click NAME, touch TAG [WITH], quit";
	/// <summary>The object that holds the scene's UI script, which the buttons send their messages to.</summary>
	static GameObject ui;
	/// <summary>
	/// Refilled on each scene build. A button name can appear in more than one panel, as
	/// StartBtnHelp does.
	/// </summary>
	static readonly List<GameObject> panels = new List<GameObject>(), buttons = new List<GameObject>();
	/// <summary>
	/// Null in the menu scene, which is how Print knows to skip the game lines.
	/// </summary>
	static MainScript main;
	static Transform player;
	static UISlider bar;
	static Renderer backScene;

	public static void Main(string[] args)
	{
		// The first argument names the scene; with none, the menu loads.
		Start(args.Length > 0 ? args[0] : "CubePart1");
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			// Commands that come from a pipe would not otherwise show, so each one is echoed
			// before its output.
			if (Console.IsInputRedirected)
			{
				Console.WriteLine("> " + line);
			}
			if (!Run(line))
			{
				break;
			}
		}
	}

	/// <summary>Loads the scene on an Android phone and prints the screen.</summary>
	public static void Start(string scene)
	{
		// Engine.LoadScene looks builders up by these exact names, so any other scene name throws
		// KeyNotFoundException.
		Engine.scenes["CubePart1"] = BuildMenu;
		Engine.scenes["cube35"] = BuildGame;
		Application.platform = RuntimePlatform.Android;
		// Quitting and acceleration are static and outlive a scene, so a second Start in the same
		// process must clear them.
		Application.quitting = false;
		Input.acceleration = default;
		Engine.LoadScene(scene);
		Print();
	}

	/// <summary>Runs one command and prints the screen; false once the game stops.</summary>
	public static bool Run(string command)
	{
		// Two empty words are appended so words[1] and words[2] always exist: "touch Coin" becomes
		// touch, Coin, "", "", and a blank line reaches the default case.
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "" }).ToArray();
		try
		{
			switch (words[0])
			{
				case "quit":
					// Quit returns before printing, so the last screen shown is the one before it.
					return false;
				case "frames":
					// A missing or non-numeric count throws FormatException and shows the usage.
					// Zero or a negative count runs no frame but still prints.
					for (int i = int.Parse(words[1]); i > 0; i--)
					{
						Engine.Frame();
					}
					break;
				case "tap":
					// Engine.Frame clears the flag after LateUpdate, so exactly one frame sees the
					// tap.
					Input.mouseButtonDown = true;
					Engine.Frame();
					break;
				case "tilt":
					// Only y is set and no frame runs. The value stays until the next tilt, so it
					// steers every later frame. InvariantCulture keeps "-0.5" readable whatever
					// the machine's locale.
					Input.acceleration = new Vector3(0, float.Parse(words[1], CultureInfo.InvariantCulture), 0);
					break;
				case "key":
					// An unknown key name throws ArgumentException and shows the usage.
					Input.key = Enum.Parse<KeyCode>(words[1]);
					Engine.Frame();
					break;
				case "click":
					// A button counts only while it and its panel are active. Since each button is
					// named after its message, the name itself is what gets sent.
					if (!buttons.Any(b => b.name == words[1] && b.activeInHierarchy))
					{
						Console.WriteLine("no visible button " + words[1]);
						break;
					}
					// SendMessage reaches every script on the UI object, so the method runs on
					// whichever of them declares it.
					ui.SendMessage(words[1]);
					Engine.Frame();
					break;
				case "touch":
					// With no second word, the player is the one touching. Of the live objects
					// tagged TAG, the one nearest WITH is chosen: "touch Obstacle Back" picks the
					// obstacle closest to the back trigger, not the first listed.
					var with = Live(words[2] == "" ? "Player" : words[2]).FirstOrDefault();
					var other = with == null ? null : Live(words[1]).Where(o => o != with).OrderBy(o => Distance(o, with)).FirstOrDefault();
					if (with == null || other == null)
					{
						Console.WriteLine($"nothing tagged {words[1]} to touch");
						break;
					}
					// Both sides get OnTriggerEnter before the frame runs, so a destroy with no
					// delay takes effect in that same frame.
					Engine.Touch(with, other);
					Engine.Frame();
					break;
				default:
					Console.WriteLine(Usage);
					// Unlike a failed parse, an unknown command returns without printing the
					// screen.
					return true;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException)
		{
			Console.WriteLine(Usage);
		}
		Print();
		// A script that called Application.Quit during the command ends the loop in Main after
		// this screen.
		return !Application.quitting;
	}

	/// <summary>
	/// Results come in creation order. Prefabs are never found because they are kept out of
	/// Engine.objects.
	/// </summary>
	static IEnumerable<GameObject> Live(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag);

	/// <summary>
	/// Squared distance is enough to order candidates without a square root.
	/// </summary>
	static float Distance(GameObject a, GameObject b)
	{
		var d = a.transform.position - b.transform.position;
		return d.x * d.x + d.y * d.y + d.z * d.z;
	}

	/// <summary>The scene, the game's state in the game, and each active panel's visible buttons and labels.</summary>
	static void Print()
	{
		Console.WriteLine("== " + Engine.scene);
		if (main != null)
		{
			Console.WriteLine($"game {main.gameState}, player {main.playerState}");
			Console.WriteLine($"player at {player.position}, camera at {Camera.main.transform.position}");
			Console.WriteLine($"health bar {bar.sliderValue}, back scene {backScene.material.name}");
			// Counts active tagged objects per tag, in the order each tag first appears; untagged
			// ones are left out.
			Console.WriteLine("live: " + string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy && o.tag != "Untagged")
				.GroupBy(o => o.tag).Select(g => $"{g.Key} {g.Count()}")));
		}
		foreach (var p in panels.Where(p => p.activeInHierarchy))
		{
			// Only direct children are listed. A label shows its text with each run of whitespace
			// cut to one space and null read as empty. A button shows as its name in brackets. Any
			// other child, such as the health bar, yields null and is dropped.
			var items = Engine.objects.Where(o => o.transform.parent == p.transform && o.activeInHierarchy).Select(o =>
				o.GetComponent<UILabel>() is UILabel l ? $"{o.name} \"{string.Join(" ", (l.text ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries))}\""
				: buttons.Contains(o) ? $"[{o.name}]" : null);
			Console.WriteLine($"panel {p.name}: {string.Join(" ", items.Where(i => i != null))}");
		}
	}

	/// <summary>
	/// The GameObject constructor already adds the object to Engine.objects. The parent only
	/// matters for activeInHierarchy and Find, since positions do not follow it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		return o;
	}

	/// <summary>A prefab: not a live scene object; its copies are.</summary>
	static GameObject Prefab(string tag, bool killedBehind = true)
	{
		// The tag doubles as the name. The collider is what Engine.Touch hands to the other side.
		var p = Obj(tag, null, tag);
		p.AddComponent<Collider>();
		if (killedBehind)
		{
			p.AddComponent<KillScript>();
		}
		// Kept out of Engine.objects, it gets no frames and no lookups. Instantiate makes copies
		// through the constructor, which puts them back in.
		Engine.objects.Remove(p);
		return p;
	}

	/// <summary>
	/// Four materials named "back 0" to "back 3" or "plane 0" to "plane 3"; Print and the tests
	/// read these names.
	/// </summary>
	static Material[] Materials(string name) => Enumerable.Range(0, 4).Select(i => new Material { name = name + " " + i }).ToArray();

	/// <summary>Sets the UI script's field of that name, as the scene does.</summary>
	static void Wire(string field, object value)
	{
		// Takes the first script on the UI object, so the scene's UI script must be added before
		// any Panel or Labels call. A field name the script lacks makes GetField return null and
		// SetValue throw NullReferenceException.
		var script = ui.GetComponent<MonoBehaviour>();
		script.GetType().GetField(field).SetValue(script, value);
	}

	/// <summary>A panel of the UI script with its buttons, each a child named after the message it sends.</summary>
	static GameObject Panel(string field, bool shown, params string[] buttonNames)
	{
		// The panel is named after its field and starts shown or hidden by its own active flag.
		var p = Obj(field, ui);
		p.active = shown;
		panels.Add(p);
		buttons.AddRange(buttonNames.Select(n => Obj(n, p)));
		Wire(field, p);
		return p;
	}

	static void Labels(GameObject panel, params string[] fields)
	{
		foreach (var f in fields)
		{
			// Each label is its own child object, named after the field, and the field gets its
			// UILabel.
			Wire(f, Obj(f, panel).AddComponent<UILabel>());
		}
	}

	static void Reset(string uiName)
	{
		// Engine.LoadScene clears the objects but not these lists, so they are cleared here.
		panels.Clear();
		buttons.Clear();
		ui = Obj(uiName);
	}

	static void BuildMenu()
	{
		main = null;
		Reset("UI Root");
		// Added before the panels so Wire finds it.
		ui.AddComponent<ClickManager>();
		Panel("_mainPanel", true, "PlayBtnMainMenu", "HeyzapBtnMainMenu", "MoreAppBtnMainMenu", "HelpBtnMainMenu",
			"HighScoreBtnMainMenu", "ShareBtnMainMenu", "RateAppBtnMainMenu");
		Panel("_help1Panel", false, "NextBtnHelp", "StartBtnHelp");
		Panel("_help2Panel", false, "StartBtnHelp");
		Panel("_highScorePanel", false, "LocalScrBtnHighScore", "HomeBtnHighScrScr");
		Labels(Panel("_localScorePanel", false, "HomeBtnLocalHighScrScr"), "_one", "_two", "_three");
		Panel("_heyzapPanel", false, "HomeBtnHeyzapScr");
	}

	static void BuildGame()
	{
		var manager = Obj("GameManager");
		main = manager.AddComponent<MainScript>();
		var score = manager.AddComponent<ScoreManager>();
		var create = manager.AddComponent<CreateScript>();
		var texture = manager.AddComponent<TextureChangeScript>();
		// Four obstacle prefabs, each with an Animation whose isPlaying the tests read.
		create.obstacles = Enumerable.Range(0, 4).Select(i => Prefab("Obstacle")).ToArray();
		foreach (var o in create.obstacles)
		{
			o.AddComponent<Animation>();
		}
		// The plane prefab gets no KillScript and carries the plane materials through NewScript.
		create._plane = Prefab("Plane", false);
		create._plane.AddComponent<Renderer>();
		create._plane.AddComponent<PlaneScript>();
		create._plane.AddComponent<NewScript>()._planeMat = Materials("plane");
		create._indicatePrefab = Prefab("Indicate");
		create.mediKitPrefab = Prefab("MediKit");
		create.invinciblePrefab = Prefab("Invincible");
		create.coinPrefab = Prefab("Coin");

		// Tagged Player so a touch with no second word picks it; its parent is an object named
		// GameObject.
		var runner = Obj("Player", Obj("GameObject"), "Player");
		runner.AddComponent<Collider>();
		runner.AddComponent<KeyBoardScript>();
		runner.AddComponent<PlayerMoveScript>();
		player = runner.transform;
		Obj("FlashSpark", runner);
		var orb = Obj("Orb", runner);
		orb.AddComponent<Renderer>();
		orb.AddComponent<SphereOrbScript>();

		// Camera.main finds it by this tag. It starts 1.5 up and 10 back, the offset the tests
		// expect it to keep from the player.
		var camera = Obj("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 1.5f, -10);
		var audio = Obj("ManageAudio", camera);
		audio.AddComponent<AudioSource>();
		// One clip per name; PlayOneShot prints "sound: " and the name.
		audio.AddComponent<AudioManager>()._audioClip = new[] { "click", "coin", "collision", "health", "shield" }
			.Select(n => new AudioClip { name = n }).ToArray();

		backScene = Obj("Back Scene").AddComponent<Renderer>();
		texture._backSceneMat = Materials("back");
		// The background starts on "back 0".
		backScene.material = texture._backSceneMat[0];
		texture.scoreManager = score;
		// The back trigger sits 10 units behind the player's start.
		var back = Obj("Back", null, "Back");
		back.AddComponent<Collider>();
		back.transform.position = new Vector3(0, 0, -10);

		score.mainScript = main;
		// Done after the game objects, so the HUD gets a fresh UI object whose first script is
		// HuDClickScript.
		Reset("HUD");
		var hud = score._hud = ui.AddComponent<HuDClickScript>();
		hud._mainScript = main;
		hud._scoreManager = score;
		var hudPanel = Panel("_hudPanel", true, "HUDGmPause");
		Labels(hudPanel, "_score", "_coin");
		// Print reports the slider; ScoreManager is given the ProgressBarScript on the same
		// object.
		var health = Obj("HealthBar", hudPanel);
		bar = health.AddComponent<UISlider>();
		score._health = health.AddComponent<ProgressBarScript>();
		// Shown with no buttons or labels, so Print lists it with nothing after the colon.
		Panel("_tapToStartPanel", true);
		Labels(Panel("_gamePausDilPanel", false, "ResumeBtnGmPause", "RestartBtnGmPause", "HomeBtnGmPause", "ShareBtnGmPause"),
			"_scoreGmPaus", "_coinGmPaus", "_totalScoreGmPaus");
		Labels(Panel("_gameOvDilPanel", false, "RestartBtnGmOver", "HomeBtnGmOver", "HighScoreBtnGmOver", "ShareBtnGmOver"),
			"_scoreGmOv", "_coinGmOv", "_totalScoreGmOv");
		// Same field names as the menu's panel, but here the local scores sit on
		// _localHighScorePanel.
		Panel("_highScorePanel", false, "LocalScrBtnHighScore", "HomeBtnHighScrScr");
		Labels(Panel("_localHighScorePanel", false, "HomeBtnLocalHighScrScr"), "_one", "_two", "_three");
	}
}
