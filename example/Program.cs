// The start: a console program that does the engine's part for the game's scripts. It builds the
// menu scene (0), the game scene (1) and the prefabs in code, as the editor's files would hold them,
// runs the player loop at 60 frames a second and turns the commands typed on standard input into
// input, printing the game's state after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start must run once before Run: it registers the prefabs and the two scenes that the scripts
/// load, and its frames load scene 0.
/// </summary>
public static class Program
{
	// Coins placed in levels 1 to 15, as many as Level_Script counts for each; 48 in the others.
	static int[] coinsPerLevel = { 13, 13, 13, 13, 14, 14, 14, 14, 14, 26, 26, 48, 27, 41, 48 };
	/// <summary>
	/// Copy of PlayerPrefs.values as of the last Report, so that each report prints only keys that
	/// are new or whose value changed.
	/// </summary>
	static Dictionary<string, object> shownPrefs = new Dictionary<string, object>();

	public static void Main()
	{
		Start();
		string line;
		// The loop stops at end of input or once Application.Quit has set Engine.quit; a failing
		// command prints its message and the next line is read.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	public static void Start()
	{
		// Prefabs come first because the game scene loads the bg0 sprite, and Resources.Add takes
		// each prefab out of Engine.objects so it never gets Start or Update.
		BuildPrefabs();
		Engine.scenes.Add(Menu);
		Engine.scenes.Add(Game);
		// LoadLevel only records the index. The first Frame builds the menu at its end, and the
		// second runs the menu scripts' Start.
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
		Report();
	}

	public static void Run(string line)
	{
		// Splits at the first space only, so "click nextBikeBtnScript" gives the command "click"
		// and the argument "nextBikeBtnScript"; a bare command gets an empty argument.
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		// Null while no level is instantiated. When a guard below fails on it, the switch falls to
		// the shared "no level is running" case.
		var level = StaticVariables.levelObject == null ? null : StaticVariables.levelObject.GetComponent<Level_Script>();
		switch (words[0])
		{
			case "click":
				// Picks the first behaviour on an active object, in creation order, whose own type
				// declares a public instance method of that name, as a button's click would call
				// it.
				var holder = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
					.FirstOrDefault(b => Handler(b, arg) != null);
				if (holder == null)
				{
					Console.WriteLine("no active object holds " + arg);
					return;
				}
				// DoNotWrapExceptions lets the script's own exception message reach the error line
				// printed by Main, instead of a TargetInvocationException.
				Handler(holder, arg).Invoke(holder, BindingFlags.DoNotWrapExceptions, null, null, null);
				break;
			case "key" when arg == "escape":
				// The release takes effect in the next frame, which the two frames after the
				// switch supply.
				Engine.ReleaseKey(KeyCode.Escape);
				break;
			case "wait":
				// Seconds become frames at 60 a second, and two of them are left to the frames
				// after the switch. For example, "wait 1" gives 60: 58 run here, 60 in all. Any
				// wait below 3/60 s still runs those two.
				for (int frames = (int)(float.Parse(arg) * 60); frames > 2; frames--)
					Engine.Frame();
				break;
			case "drive" when level != null:
				// Moves the body and the front tire to the given x, keeping their y and z.
				foreach (var part in new Component[] { Part<colliderBody_Script>(level), Part<FrontTire_Script>(level) })
					part.transform.position = new Vector3(float.Parse(arg), part.transform.position.y, part.transform.position.z);
				break;
			case "coin" when level != null:
				// Kill detaches a destroyed coin from the level, so this finds the first coin
				// still in the hierarchy.
				var coin = Part<Coin_Script>(level);
				if (coin == null)
				{
					Console.WriteLine("no coin is left in the level");
					return;
				}
				// The coin's object receives the trigger, with the bike body's collider as the
				// other collider.
				coin.gameObject.SendMessage("OnTriggerEnter2D", Part<colliderBody_Script>(level).GetComponent<Collider2D>());
				break;
			case "crash" when level != null:
				Part<colliderBody_Script>(level).gameObject.SendMessage("OnTriggerEnter2D", Road(level));
				break;
			case "land" when level != null:
				Part<Front_Collider_Script>(level).gameObject.SendMessage("OnTriggerEnter2D", Road(level));
				break;
			// Reached only when a guarded case above failed because level is null.
			case "drive": case "coin": case "crash": case "land":
				Console.WriteLine("no level is running: " + line);
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		// Two frames, so that the Start of a scene loaded in the first has run.
		Engine.Frame();
		Engine.Frame();
		Report();
	}

	/// <summary>
	/// DeclaredOnly keeps inherited members such as Invoke or StartCoroutine from matching a click.
	/// The result is null when the type has no such method.
	/// </summary>
	static MethodInfo Handler(MonoBehaviour behaviour, string name) =>
		behaviour.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

	/// <summary>
	/// The first match in the level's hierarchy: the level itself before its children, searched
	/// depth-first. The result is the default when none is there.
	/// </summary>
	static T Part<T>(Level_Script level) => level.gameObject.GetComponentsInChildren<T>().FirstOrDefault();
	/// <summary>
	/// First throws when no collider tagged road exists; Main prints that as an error.
	/// </summary>
	static Collider2D Road(Level_Script level) => level.gameObject.GetComponentsInChildren<Collider2D>().First(c => c.tag == "road");

	static void Report()
	{
		// Only active objects are read, so dialogs built with active false appear only once a
		// script shows them.
		var active = Engine.objects.Where(o => o.activeInHierarchy).ToList();
		Console.WriteLine($"scene {Engine.scene} | levelNo {StaticVariables.levelNo} | timeScale {Time.timeScale} | {Screen.orientation}"
			+ $" | shown: {string.Join(", ", active.Where(o => Regex.IsMatch(o.name, "Dialog|Selection|Panel|Screen")).Select(o => o.name))}"
			+ $" | texts: {string.Join(", ", active.SelectMany(o => o.GetComponents<GUIText>()).Select(t => $"\"{t.text}\" size {t.fontSize}"))}"
			+ $" | camera {Camera.main.transform.position} | level {(StaticVariables.levelObject == null ? "none" : StaticVariables.levelObject.name)}"
			+ $" | speed {StaticVariables.isSpeed}, grounded {StaticVariables.grounded}, idle {StaticVariables.isBikeIdol}");
		// GUI.drawn holds what OnGUI drew in the last frame; only the first line of each entry is
		// printed.
		foreach (var drawn in GUI.drawn)
			Console.WriteLine("  drawn: " + drawn.Split('\n')[0]);
		foreach (var pref in PlayerPrefs.values.Where(p => !shownPrefs.TryGetValue(p.Key, out var shown) || !shown.Equals(p.Value)))
			Console.WriteLine($"  pref {pref.Key} = {pref.Value}");
		shownPrefs = new Dictionary<string, object>(PlayerPrefs.values);
	}

	/// <summary>
	/// The GameObject constructor already adds the object to Engine.objects, so everything built
	/// here belongs to the scene being loaded. activeInHierarchy checks both the parent and the
	/// flag set here.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var gameObject = new GameObject(name) { tag = tag };
		if (parent != null)
			gameObject.transform.parent = parent.transform;
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// The AudioSource's own name is what its Play prints, so sounds show as "sound: click" and the
	/// like.
	/// </summary>
	static void Sound(GameObject gameObject, string name) => gameObject.AddComponent<AudioSource>().name = name;

	static Button_Script Buttons()
	{
		var buttons = Make("Buttons");
		Sound(buttons, "click");
		var script = buttons.AddComponent<Button_Script>();
		script.ad = buttons.AddComponent<GoogleMobileAdsDemoScript>();
		return script;
	}

	static void Menu()
	{
		var camera = Make("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		var menu = camera.AddComponent<MainMenu_Script>();
		var buttons = Buttons();
		// Button_Script and MainMenu_Script hold the same dialog objects, so a SetActive through
		// either is seen by both.
		buttons.mainDialog = menu.mainMenu = Make("Main Dialog");
		buttons.bikeSelection = menu.bikeSelection = Make("Bike Selection", active: false);
		buttons.bikeSelection.AddComponent<Select_Bike_>();
		buttons.settingObj = Make("Settings Panel", active: false);
		// A child of the inactive settings panel, so it stays hidden until the panel is shown.
		Make("About Screen", buttons.settingObj).AddComponent<Gui_text>().texture = new Texture { name = "about" };
		buttons.exitDialog = Make("Exit Dialog", active: false);
	}

	static void Game()
	{
		var camera = Make("Main Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(-17.8f, -0.9892097f, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMover>();
		// Loads the bg0 sprite that BuildPrefabs registered; without it Load returns null.
		Make("Backdrop", camera).AddComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("bg0");
		Make("Second Backdrop", camera, false);
		var controller = Make("Game Controller").AddComponent<Game_Controller>();
		controller.levelComp = Make("Complete Dialog", active: false);
		controller.levelFail = Make("Fail Dialog", active: false);
		var gameOver = controller.levelFail.AddComponent<Game_Over_Script>();
		gameOver.levelText = Make("Level Text", controller.levelFail).AddComponent<Text>();
		gameOver.timeValue = Make("Score Text", controller.levelFail).AddComponent<Text>();
		controller.pauseDialog = Make("Pause Dialog", active: false);
		var help = Make("Help Dialog").AddComponent<HelpDialog_Script>();
		help.helpDialog = help.gameObject;
		help.levelSelection = Make("Level Selection", active: false);
		help.levelSelection.AddComponent<Level_Selection_Text>().text = help.levelSelection.AddComponent<GUIText>();
		var controls = Make("Drive Controls");
		Sound(controls, "engine");
		controls.AddComponent<ControllerScript>();
		Buttons();
	}

	static void BuildPrefabs()
	{
		for (int i = 0; i <= 5; i++)
			Resources.Add(new Sprite { name = "bg" + i });
		Resources.Add(Make("ComingSoon Dialog"));
		var partical = Make("Partical", tag: "Partical");
		partical.AddComponent<Destory_partical_Script>();
		Resources.Add(partical);
		// Level n gets camLimit 40 + 10n and levelDistance 50 + 10n. For example, level 3 has 70
		// and 80.
		for (int n = 1; n <= 30; n++)
		{
			var level = Make("Level" + n);
			level.AddComponent<Level_Script>().camLimit = 40 + 10 * n;
			Sound(level, "idle");
			Sound(level, "level");
			var body = Make("Body", level);
			body.transform.position = new Vector3(-20, -2, 0);
			body.AddComponent<colliderBody_Script>();
			body.AddComponent<Collider2D>();
			var tire = Make("Front Tire", level);
			tire.transform.position = new Vector3(-19, -2, 0);
			var frontTire = tire.AddComponent<FrontTire_Script>();
			frontTire.levelDistance = 50 + 10 * n;
			frontTire.level = level;
			Sound(tire, "coin");
			Sound(tire, "clear");
			Make("Front Collider", tire).AddComponent<Front_Collider_Script>();
			var coinText = Make("Coin Text", level).AddComponent<Text>();
			coinText.text = "00";
			// Levels up to 15 take their count from coinsPerLevel (level 12 reads
			// coinsPerLevel[11] = 48); later levels take 48. Coins sit 2 apart from x = -15, so 13
			// coins end at 9.
			for (int c = 0; c < (n <= 15 ? coinsPerLevel[n - 1] : 48); c++)
			{
				var coin = Make("Coin", level).AddComponent<Coin_Script>();
				coin.transform.position = new Vector3(-15 + 2 * c, 0, 0);
				coin.text = coinText;
				coin.coinPartical = partical;
			}
			Make("Road", level, tag: "road").AddComponent<Collider2D>();
			// Added only after the whole tree is built, since Add removes every object then under
			// the level from Engine.objects.
			Resources.Add(level);
		}
	}
}
