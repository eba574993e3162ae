// The start: does the engine's part for the scripts in src/. It builds each scene in code when the engine
// stand-in loads it (art and sounds are blank placeholders), runs the frames and passes on the player's
// presses, read one command a line from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Each frame advances a fixed 1/30 s before time scaling, so `wait` turns seconds into a frame
	/// count: 0.9 s gives 27 frames and 0.04 s gives 1 frame (1.2 rounded).
	/// </summary>
	const float Step = 1 / 30f;

	public static void Main(string[] args)
	{
		// The first argument picks the starting scene, and scene 0 is used when there is none; a
		// non-numeric argument makes int.Parse throw before anything loads.
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		// The loop stops at the end of input, or after a command whose frame called
		// Application.Quit, which sets Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start(int scene)
	{
		// The hook must be in place before Load, because Load calls it to build the scene, and
		// every later LoadLevel builds through it too.
		Engine.build = Build;
		Engine.Load(scene);
		// This first frame runs the new scene's Awake, Start and Update, so the scene is live
		// before the first command is read.
		Engine.Frame(Step);
	}

	/// <summary>
	/// Each command but look and wait runs one frame after it acts, and when that frame loads a scene, the
	/// new scene's first frame too, so that what look shows has started.
	/// </summary>
	public static void Command(string line)
	{
		// Two empty words are appended so that w[1] and w[2] always exist: "look" becomes
		// look,"","" and "press loadlevel 4" becomes press,loadlevel,4,"","". A missing argument
		// therefore reads as "".
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "" }).ToArray();
		switch (w[0])
		{
			// When Press finds no matching method the guard fails, and the line falls through to
			// the unknown-command message without running a frame.
			case "press" when Press(w[1], w[2]):
				break;
			case "tap" when w[1] != "":
				// The tap only names a texture; GUI.Button returns true for it during this
				// command's frame, and Frame clears it afterwards, so each tap presses once.
				Engine.tap = w[1];
				break;
			case "wait" when float.TryParse(w[1], out var seconds):
				// Waiting runs whole frames only, with no extra frame afterwards. If a frame loads
				// a scene, the remaining frames run in the new scene.
				for (int i = 0; i < Math.Round(seconds / Step); i++)
					Engine.Frame(Step);
				return;
			// The guard needs both the target and the sniper to be active. The sniper's camera
			// sits on the same object, so turning the sniper also turns the direction in which
			// GunHanddle.Shoot fires.
			case "aim" when Find(w[1]) != null && Find("sniper") != null:
				Find("sniper").transform.LookAt(Find(w[1]).transform);
				break;
			case "look":
				// Look only prints the current state and runs no frame, so looking twice in a row
				// shows the same thing.
				Look();
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		if (Engine.Frame(Step))
			Engine.Frame(Step);
	}

	/// <summary>
	/// Inactive objects are skipped, so a name that exists only on a hidden object gives null, and
	/// the aim guard then fails.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	/// <summary>Calls a public method of the first active script that has it, as a UI button or pointer event does.</summary>
	static bool Press(string method, string number)
	{
		// Objects are searched in creation order and components in the order they were added, so
		// when two scripts share a method name, the earliest one wins.
		foreach (var script in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()))
		{
			// DeclaredOnly keeps inherited members such as StartCoroutine out of reach, so only
			// the script's own public methods count.
			var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			// A disabled script is passed over and the search goes on to the next one, instead of
			// failing.
			if (m == null || !script.enabled) continue;
			// An empty number calls the method with no arguments, and otherwise with one int. A
			// non-numeric number makes int.Parse throw, and an argument count the method does not
			// take makes Invoke throw.
			m.Invoke(script, number == "" ? null : new object[] { int.Parse(number) });
			return true;
		}
		return false;
	}

	static void Look()
	{
		var live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
		Console.WriteLine("look: scene " + Application.loadedLevel);
		Console.WriteLine("objects: " + string.Join(", ", live.Select(o => o.name)));
		foreach (var o in live)
		{
			foreach (var text in o.GetComponents<Text>())
				Console.WriteLine($"text {o.name}: {text.text}");
			foreach (var image in o.GetComponents<Image>())
				Console.WriteLine($"image {o.name}: {image.fillAmount}" + (image.enabled ? "" : " off"));
			foreach (var slider in o.GetComponents<Slider>())
				Console.WriteLine($"slider {o.name}: {slider.value}");
		}
		// Engine.drawn holds only what OnGUI drew in the last frame, because Frame clears it just
		// before OnGUI.
		Console.WriteLine("gui: " + string.Join(", ", Engine.drawn));
		if (Camera.main != null)
			Console.WriteLine($"camera: fov {Camera.main.fieldOfView}, far {Camera.main.farClipPlane}");
	}

	/// <summary>
	/// The GameObject constructor registers the object in Engine.objects. An object made inactive
	/// gets no Awake, Update or physics until something activates it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	static GameObject Body(string name, string tag, Vector3 at, float radius, bool trigger)
	{
		var o = Make(name);
		o.tag = tag;
		o.transform.position = at;
		var c = o.AddComponent<SphereCollider>();
		c.radius = radius;
		// The trigger flag decides whether the stub's physics sends OnTriggerEnter, as with the
		// bullet, water and cubes, or OnCollisionEnter, as with the sniper and enemies.
		c.isTrigger = trigger;
		return o;
	}

	/// <summary>A prefab is an asset: it stays out of the scene, and only its clones act.</summary>
	static GameObject Prefab(GameObject o)
	{
		// The template keeps its components, so components added after this call are still copied
		// into clones; the bullet's Rigidbody is added this way.
		Engine.objects.Remove(o);
		return o;
	}

	static Texture2D Texture(string name) => new Texture2D { name = name };

	/// <summary>
	/// Scene 0 is the loader, 1 the menu, 2 level select, 3 to 12 levels 1 to 10, and 13 the ad
	/// test. Any other index builds an empty scene.
	/// </summary>
	static void Build(int scene)
	{
		if (scene == 0)
			Make("loader").AddComponent<LevelLoader>().LoadingBar = Make("loadingbar").AddComponent<Image>();
		if (scene == 1)
		{
			var menu = Make("menu").AddComponent<MoodyGUI>();
			var camera = Make("camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			menu.quitpanel = Make("quitpanel", null, false);
			menu.removeAds = Make("removeads");
			menu.audioBtn = new AudioClip { name = "click" };
			menu.texLoading = Texture("loading");
		}
		if (scene == 2)
		{
			var select = Make("levelselect").AddComponent<levelscript>();
			for (int n = 2; n <= 10; n++)
				typeof(levelscript).GetField("level" + n).SetValue(select, Make("level" + n));
			select.lvlUnlock = Make("unlockall");
			select.panel = Make("loadingpanel");
		}
		if (scene >= 3 && scene <= 12)
			Level(scene - 2);
		if (scene == 13)
			Make("adtest").AddComponent<testAdd>();
	}

	static void Level(int k)
	{
		var game = Make("game");
		var control = game.AddComponent<gamecontroller>();
		// The level's numbers come from k. For k = 2 (scene 4) they are 6 bullets, a 20 s timer
		// and 2 enemies, which is what the level test expects.
		control.numberbullets = 3 * k;
		control.timer = 10 + 5 * k;
		control.enmeiestotal = k;
		var tps = game.AddComponent<MoodyControlsTPS>();
		var views = game.AddComponent<CameraManager>();
		var skin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle() } };
		tps.timeinsecond = tps.totaltime = control.timer;
		tps.guiSkin = skin;
		tps.fishScoreBG = Texture("fishScoreBG");
		tps.objectivepanel = Make("objectivepanel");
		tps.instruction = Make("instruction", tps.objectivepanel);
		tps.next = Make("next", tps.objectivepanel);
		tps.objectiveimage = Make("objectiveimage", tps.objectivepanel, false);
		tps.ok = Make("ok", tps.objectivepanel, false);
		tps.gamePanel = Make("gamepanel");
		tps.timertext = Make("timer", tps.gamePanel).AddComponent<Text>();
		tps.pausePanel = Make("pausepanel", null, false);
		tps.wonpanel = Make("wonpanel", null, false);
		tps.loosepanel = Make("losepanel", null, false);
		tps.depthSliderGO = Make("depthslider");
		tps.depthSlider = tps.depthSliderGO.AddComponent<Slider>();
		tps.depthText = Make("depth", tps.depthSliderGO).AddComponent<Text>();
		tps.joyStickControl = Make("joystick");
		tps.joyStickControl.AddComponent<Image>();

		var diver = tps.playerDiver = Make("diver");
		diver.transform.position = new Vector3(0, -5, 0);
		diver.AddComponent<swimcontroller>();
		// The sniper starts at the diver, becomes the diver's child so it follows the diver's
		// swimming, and starts inactive, so CameraManager.Awake reads hidemeon as false and the
		// third-person camera is the main one.
		var sniper = tps.sniper = views.sniper = Body("sniper", "MainCamera", diver.transform.position, 0.3f, false);
		sniper.transform.parent = diver.transform;
		sniper.SetActive(false);
		var fps = sniper.AddComponent<MoodyControlsFPS>();
		var gun = sniper.AddComponent<GunHanddle>();
		sniper.AddComponent<CameraUnderwater>();
		fps.cam = gun.cam = sniper.AddComponent<Camera>();
		fps.guiSkin = skin;
		// Each Texture2D field is named after itself, so the names that OnGUI buttons report, such
		// as btnFire or btnScope, are the words that `tap` takes.
		foreach (var field in typeof(MoodyControlsFPS).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
			field.SetValue(fps, Texture(field.Name));
		fps.depthSliderGO = tps.depthSliderGO;
		fps.pausepanel = tps.pausePanel;
		fps.gameplaypanel = tps.gamePanel;
		fps.underSeaCloth = Make("underseacloth", sniper, false);
		views.tpsCamera = Make("tpscamera", diver);
		views.tpsCamera.tag = "MainCamera";
		views.tpsCamera.AddComponent<Camera>();

		gun.bullet = Prefab(Body("bullet", "Bullet", new Vector3(), 0.2f, true));
		gun.bullet.AddComponent<Rigidbody>();
		var blood = Prefab(Make("blood"));
		blood.AddComponent<ParticleSystem>();
		// The water sphere reaches up to y = -10, so the sniper (radius 0.3) enters it once the
		// diver sinks below about y = -9.7.
		Body("water", "Water", new Vector3(0, -20, 0), 10, true);
		Body("cube3", "cube3", new Vector3(0, -1, 0), 4, true);
		for (int j = 1; j <= k; j++)
		{
			// Enemy j starts 5 units further along z than the one before: for k = 1, enemy1 is at
			// (0,-5,10), with patrol points cube1 at x = -4 and cube2 at x = 4.
			var at = new Vector3(0, -5, 5 + 5 * j);
			var enemy = Body("enemy" + j, "Untagged", at, 1, false).AddComponent<moveme>();
			enemy.cube1 = Body("cube1", "cube1", at - new Vector3(4, 0, 0), 0.5f, true).transform;
			enemy.cube2 = Body("cube2", "cube2", at + new Vector3(4, 0, 0), 0.5f, true).transform;
			enemy.swimer = diver.transform;
			// Every enemy shares one blood prefab.
			enemy.blood = blood;
		}
	}
}
