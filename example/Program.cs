// The example does Unity's part and no more: it builds each scene in code, as Unity's inspector
// would set it, runs the frames, and hands typed taps and engine events to the game's scripts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main () {
		// The builder must be set before the first load, because LoadLevel calls it at once to
		// fill the emptied scene.
		Application.sceneBuilder = Build;
		Application.LoadLevel(1);
		for (string line; (line = Console.ReadLine()) != null;)
			Command(line);
	}

	// wait S | joystick X Y | show | Object.Method [arg] (arg: a whole number, or an object whose Collider is passed)
	public static void Command (string line) {
		var words = line.Trim().Split(' ');
		if (words[0] == "wait") {
			// Time is run as frames of 0.02 s, so "wait 1.5" gives 75 frames; a wait under 0.01 s
			// rounds to no frame at all.
			for (int i = (int) Math.Round(Number(words[1]) * 50); i > 0; i--)
				Application.Frame(0.02f);
		} else if (words[0] == "joystick") {
			// Named also finds hidden objects, so the thumb can be set even while GameControls is
			// hidden.
			Named("Joystick").GetComponent<Joystick>().position = new Vector2(Number(words[1]), Number(words[2]));
		} else if (words[0] == "show") {
			Show();
		} else if (line.Contains('.')) {
			int dot = line.IndexOf('.');
			// Split with a count of 2 keeps everything after the method name as one argument.
			var call = line.Substring(dot + 1).Split(' ', 2);
			var target = Named(line.Substring(0, dot));
			string arg = call.Length > 1 ? call[1] : null;
			if (target == null)
				Console.WriteLine("no object " + line.Substring(0, dot));
			else if (call[0] == "SetActive")
				target.SetActive(arg == "1");
			else
				target.SendMessage(call[0], arg == null ? null : int.TryParse(arg, out int n) ? n : Named(arg)?.GetComponent<Collider>());
		} else if (line.Trim() != "") {
			// Blank lines are ignored.
			Console.WriteLine("unknown command: " + line);
		}
	}

	/// <summary>
	/// Invariant culture keeps "0.3" parsing the same whatever the machine's locale is.
	/// </summary>
	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Unlike GameObject.Find, this also returns inactive objects; with duplicate names the first
	/// in scene order wins.
	/// </summary>
	static GameObject Named (string name) {
		return Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name);
	}

	static void Show () {
		foreach (var g in Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.activeInHierarchy)) {
			var f = g.transform.forward;
			// Yaw is the heading of forward in the x-z plane in degrees: forward (1, 0, 0) gives
			// Atan2(1, 0) = 90, and (-1, 0, 0) gives -90 + 360 = 270; adding 360 before the modulo
			// keeps the result in 0 to 359.
			string line = g.name + " " + g.transform.position + " facing " + ((MathF.Atan2(f.x, f.z) * 180 / MathF.PI + 360) % 360).ToString("F0", CultureInfo.InvariantCulture);
			if (g.GetComponent<Text>() is Text text) line += " text \"" + text.text + "\"";
			if (g.GetComponent<Image>() is Image image) line += " sprite " + image.sprite?.name;
			// Lists the type names of every component that is switched off, such as a SmoothFollow
			// stopped by drowning.
			var off = g.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToArray();
			if (off.Length > 0) line += " disabled: " + string.Join(", ", off);
			Console.WriteLine(line);
		}
		foreach (var p in PlayerPrefs.all)
			Console.WriteLine(p.Key + " = " + p.Value);
	}

	// Scene 1: main menu; 2: level selection; 4 to 13: the ten levels.
	public static void Build (int scene) {
		// Scene 3 and any other number build nothing and leave an empty scene.
		if (scene == 1) MainMenu();
		else if (scene == 2) LevelSelection();
		else if (scene >= 4 && scene <= 13) Level();
	}

	static GameObject New (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		// A null parent leaves the object at the root of the scene.
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject Button (string name, GameObject parent = null) {
		var g = New(name, parent);
		g.AddComponent<Button>();
		return g;
	}

	static T With<T> (string name, GameObject parent = null) where T : Component, new() {
		return New(name, parent).AddComponent<T>();
	}

	static void MainMenu () {
		var menu = With<MainMenuScene>("MainMenu");
		menu.gameObject.AddComponent<AudioSource>();
		menu.click = Resources.Load<AudioClip>("Sounds/click");
		menu.Play = Button("Play");
		menu.Exit = Button("Exit");
		menu.More = Button("More");
		Button("Rate");
		// The dialog starts hidden, and its yes and no children are hidden with it because
		// activeInHierarchy follows the parent.
		menu.exitDailog = New("ExitDialog", null, false);
		menu.yes = Button("yes", menu.exitDailog);
		menu.no = Button("no", menu.exitDailog);
		var form = With<KeyBoardController>("PlayerDetails");
		form.inputTextField = With<Text>("Name", form.gameObject);
		form.inputagefield = With<Text>("Age", form.gameObject);
		Button("OK", form.gameObject);
	}

	static void LevelSelection () {
		var select = With<LevelSelectionScript>("LevelSelection");
		select.gameObject.AddComponent<AudioSource>();
		// Index i holds the button and lock of level i + 1; every lock starts hidden.
		select.Levels = new Transform[10];
		select.locks = new Transform[10];
		for (int i = 0; i < 10; i++) {
			select.Levels[i] = Button("Level" + (i + 1)).transform;
			select.locks[i] = New("Lock" + (i + 1), null, false).transform;
		}
		select.Loading = New("Loading", null, false);
		select.BackButton = Button("Back");
	}

	/// <summary>
	/// Every level scene from 4 to 13 gets the same layout.
	/// </summary>
	static void Level () {
		var controls = New("GameControls");
		var max = New("Max");
		max.AddComponent<CharacterController>();
		max.AddComponent<Animation>();
		max.AddComponent<AudioSource>();
		var walker = max.AddComponent<MaxController>();
		max.AddComponent<MilageCalculator>();
		walker.joystick = With<Joystick>("Joystick", controls);
		New("middle", max);
		walker.cashFall = New("CoinFall", null, false);
		walker.cashFall.AddComponent<Animation>();
		walker.citizen1Dead = New("citizen1Dead", null, false);
		walker.citizen2Dead = New("citizen2Dead", null, false);
		walker.citizen3Dead = New("citizen3Dead", null, false);
		walker.citizen4Dead = New("citizen4Dead", null, false);
		walker.citizen5Dead = New("citizen5Dead", null, false);
		// Max starts at the origin facing +z, so citizen1 at (0, 0, 3) stands straight ahead of
		// him, and the others stand off to the sides.
		var spots = new[] { new Vector3(0, 0, 3), new Vector3(-5, 0, 6), new Vector3(6, 0, -4), new Vector3(-7, 0, -8), new Vector3(9, 0, 9) };
		for (int i = 0; i < spots.Length; i++) {
			var citizen = New("citizen" + (i + 1));
			citizen.transform.position = spots[i];
			citizen.AddComponent<CharacterController>();
			citizen.AddComponent<Animation>();
			citizen.AddComponent<CharactersScript>();
		}
		With<Drowned>("Water").transform.position = new Vector3(0, 0, -20);

		var camera = New("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow>().target = max.transform;
		var game = camera.AddComponent<GameController>();
		game.GameControls = controls;
		game.PauseButton = Button("Pause", controls);
		game.PauseDialoge = New("PauseDialog", null, false);
		Button("Resume", game.PauseDialoge);
		game.GameOverDialoge = New("GameOverDialog", null, false);
		game.TimeGameOver = With<Text>("Time", game.GameOverDialoge).gameObject;
		game.ScoreGameOver = With<Text>("Score", game.GameOverDialoge).gameObject;
		game.distance = With<Text>("Distance", game.GameOverDialoge).gameObject;
		game.GameOverImage = New("GameOverImage", game.GameOverDialoge);
		// These sprites are made directly with a name rather than loaded, so they exist even
		// without resource files.
		game.GameOverImage.AddComponent<Image>().sprite = new Sprite { name = "mission-complete" };
		game.Nextbutton = Button("Next", game.GameOverDialoge);
		game.lightsOn = new Sprite { name = "lights-on" };
		game.lightsOff = new Sprite { name = "lights-off" };
		game.lightButton = With<Image>("Lights", controls);
		game.lightButton.sprite = game.lightsOn;
		game.muteButton = With<Image>("Mute", controls);
		game.tiltbutton = With<Image>("Tilt", controls);
		game.steeringButton = With<Image>("Steering", controls);
		// Resources.Load gives null when no file is found, leaving both sprites unset.
		game.muteButton.sprite = game.steeringButton.sprite = Resources.Load<Sprite>("Buttons/tick-mark");
		game.directionalLights = New("Directional Light");
		game.cars = new GameObject[0];

		var objective = With<ObjectiveText>("Objective");
		objective.objtext = objective.gameObject.AddComponent<Text>();
		// The OK button starts hidden.
		objective.okButton = New("ObjectiveOK", objective.gameObject, false);
		objective.okButton.AddComponent<Button>();

		var angles = With<CameraScript>("CameraPivot");
		angles.pivot = angles.transform;
		angles.totalcameras = new[] { With<Camera>("Camera1", angles.gameObject), With<Camera>("Camera2", angles.gameObject) };
	}
}
