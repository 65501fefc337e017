// The example host: does the engine's part that scenes and the player do. It builds the scenes in code (no art),
// runs the frames, 0.02 s each, and turns typed commands into taps and button clicks.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	static readonly string[] screens = { "mainMenu", "settings", "carSelector", "gameCompleteUI", "loading", "gameOverUI", "mainCanvas", "carContainer", "menu", "explosion" };
	static readonly string[] controllers = { "PlayerScript", "NewPlayerScript", "NewPlayerScript1", "NewPlayerScript2", "NewPlayerScript3" };
	static int shown;

	public static int Main(string[] args) {
		// Only a name from controllers gets through, because Start looks the type up by that name
		// and an unknown name would hand TestDrive a null type.
		if (args.Length > 0 && !controllers.Contains(args[0])) {
			Console.Error.WriteLine($"'{args[0]}' is no car controller; there are: {string.Join(", ", controllers)}");
			return 1;
		}
		Console.WriteLine(Start(args.FirstOrDefault()));
		for (string line; (line = Console.ReadLine()) != null; ) {
			Console.WriteLine(Command(line));
			// Reading stops once an exit call has been recorded in AndroidJavaObject.calls.
			if (AndroidJavaObject.calls.Any(c => c.method == "exit")) break;
		}
		return 0;
	}

	// Registers the scenes and loads the first one, the health advisory screen, or with a car controller's name its test drive.
	public static string Start(string controller = null) {
		Engine.scenes["Health"] = AdvisoryScene;
		Engine.scenes["Game Scene"] = GameScene;
		// This runs only when Test Drive loads, and that happens only when a controller name was
		// given.
		Engine.scenes["Test Drive"] = () => TestDrive(typeof(GameManager).Assembly.GetType(controller));
		SceneManager.LoadScene(controller == null ? "Health" : "Test Drive");
		// LoadScene only marks the scene for the next frame, so this frame builds it and runs its
		// Awake, Start and first Update before the state is read.
		Engine.Frame(0.02f);
		return State();
	}

	public static string Command(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
			case "wait":
				// Seconds become whole 0.02 s frames, rounded to even: wait 1 is 50 frames, wait
				// 0.03 is 2, and wait 0.01 runs none.
				for (var n = Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) / 0.02); n > 0; n--) Engine.Frame(0.02f);
				break;
			// A tap lasts one frame; tap followed by more words falls through to the default case.
			case "tap" when w.Length == 1:
				Engine.Frame(0.02f, true);
				break;
			case "click":
				var name = w[1].Split('.');
				var type = typeof(GameManager).Assembly.GetType(name[0]);
				var method = type.GetMethod(name[1]);
				// Words after the method are its arguments in order, each converted to the
				// parameter's type; extra words throw and land in the catch below.
				var result = method.Invoke(Find(type), w.Skip(2).Select((a, i) => Convert.ChangeType(a, method.GetParameters()[i].ParameterType)).ToArray());
				if (method.ReturnType != typeof(void)) Console.WriteLine($"{w[1]} returned {result}");
				break;
			case "sound" when w[1] is "on" or "off":
				var gm = (GameManager)Find(typeof(GameManager));
				// Setting isOn calls nothing by itself, so Sound is called after it to apply the
				// value.
				gm.soundToggle.isOn = w[1] == "on";
				gm.Sound();
				break;
			default:
				return $"can't read '{line}'";
			}
		} catch (Exception e) {
			// MethodInfo.Invoke wraps what the game throws, so its inner message is the one shown.
			return $"can't do '{line}': {(e.InnerException ?? e).Message}";
		}
		return State();
	}

	// The active component of that type, as a UI button in the scene would point at it.
	static Component Find(Type type) => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).First(c => c != null);

	static string State() {
		var s = $"t={Time.time:F2} {Engine.scene}";
		// Each name in screens must be a public GameObject field of GameManager.
		if (GameObject.FindGameObjectWithTag("Game Manager")?.GetComponent<GameManager>() is GameManager gm)
			s += $" | screens: {string.Join(" ", screens.Where(f => ((GameObject)typeof(GameManager).GetField(f).GetValue(gm)).activeSelf))} | level text {gm.currentLevelText.text}, slider {gm.level.value:F2}, {gm.levels.FirstOrDefault(l => l.activeSelf)?.name ?? "no level"}";
		if (GameObject.FindGameObjectWithTag("Player") is GameObject car) {
			s += $" | {car.name} at {car.transform.position} heading {car.transform.eulerAngles.y:F0}";
			if (car.GetComponent<LastPlayerScript>() is LastPlayerScript p) s += $" speed {p.speed} gameOver {p.gameOver}";
			else if (car.GetComponent<Rigidbody>() is Rigidbody r) s += $" useGravity {r.useGravity} isKinematic {r.isKinematic}";
		}
		s += $" | sound paused {AudioListener.pause}";
		// shown counts the calls already printed, so each state lists only the new ones.
		var calls = AndroidJavaObject.calls.Skip(shown).Select(c => $"{c.method}({string.Join(", ", c.args)})").ToList();
		shown += calls.Count;
		return calls.Count > 0 ? s + " | android: " + string.Join(", ", calls) : s;
	}

	static GameObject Make(string name, Transform parent = null, string tag = "Untagged") {
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent;
		return o;
	}

	static GameObject Box(string name, string tag, Transform parent, Vector3 position, Vector3 size, bool trigger = false) {
		var o = Make(name, parent, tag);
		o.transform.position = position;
		var box = o.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return o;
	}

	// A car prefab: the controller, its collider, a Rigidbody, an Animator and a child object for each of the controller's GameObject fields.
	static GameObject Car(string name, Type controller, Transform parent, bool trigger) {
		var car = Box(name, "Player", parent, new Vector3(0, 0.5f, 0), new Vector3(1, 1, 2), trigger);
		car.AddComponent<Rigidbody>();
		car.AddComponent<Animator>();
		var c = car.AddComponent(controller);
		// Only fields the controller declares itself get a child; inherited ones are left as they
		// are.
		foreach (var f in controller.GetFields().Where(f => f.FieldType == typeof(GameObject) && f.DeclaringType == controller)) f.SetValue(c, Make(f.Name, car.transform));
		return car;
	}

	static void AdvisoryScene() {
		Make("Health").AddComponent<Health>();
		Make("Constant").AddComponent<Constant>();
	}

	// 16 levels, each a track along +z that turns right at z 10 to 16 and runs along +x past the finish at x 30, over an untagged floor.
	static void GameScene() {
		var gm = Make("Game Manager", null, "Game Manager").AddComponent<GameManager>();
		foreach (var f in screens) typeof(GameManager).GetField(f).SetValue(gm, Make(f));
		gm.currentLevelText = Make("Current Level").AddComponent<Text>();
		gm.level = Make("Level").AddComponent<Slider>();
		gm.soundToggle = Make("Sound").AddComponent<Toggle>();
		gm.levels = new GameObject[16];
		gm.levelLength = new float[16];
		for (int i = 0; i < 16; i++) {
			var level = gm.levels[i] = Make("Level " + (i + 1));
			// The straight spans x -2 to 2 and z -2 to 16.
			Box("Track", "Ground", level.transform, new Vector3(0, -0.5f, 7), new Vector3(4, 1, 18));
			// The turn spans x -2 to 40 and z 10 to 16, so it overlaps the straight's end and
			// holds the finish at x 30.
			Box("Track", "Ground", level.transform, new Vector3(19, -0.5f, 13), new Vector3(42, 1, 6));
			Box("Floor", "Untagged", level.transform, new Vector3(19, -10, 13), new Vector3(100, 1, 100));
			Box("Finish Point", "Finish Point", level.transform, new Vector3(30, 1, 13), new Vector3(1, 4, 6), true).AddComponent<FinishPoint>();
			gm.levelLength[i] = 0.24f;
		}
		var prefabs = Make("Prefabs");
		// Inactive, so the cars under it get no Awake or Update and no Player tag search finds
		// them; Instantiate gives a clone no parent, which makes it active.
		prefabs.SetActive(false);
		gm.playerManager = Make("Player Manager");
		gm.playerManager.AddComponent<PlayerManager>().players = new[] { Car("Car 0", typeof(LastPlayerScript), prefabs.transform, false), Car("Car 1", typeof(LastPlayerScript), prefabs.transform, false) };
		Make("Constant").AddComponent<Constant>();
	}

	// A floor, a wall ahead and one car carrying the controller, with the angles that NewPlayerScript1 needs to turn.
	static void TestDrive(Type controller) {
		Box("Ground", "Ground", null, new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
		Box("Wall", "Wall", null, new Vector3(0, 0.5f, 30), new Vector3(40, 1, 1));
		var rigidbody = Car(controller.Name, controller, null, true).GetComponent<Rigidbody>();
		// The car starts kinematic, without gravity and with a trigger collider;
		// NewPlayerScriptDropsItsCarAtTheWall checks that these flags change later.
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		if (rigidbody.GetComponent<NewPlayerScript1>() is NewPlayerScript1 drift) drift.rotationAngleRight = 90;
	}
}
