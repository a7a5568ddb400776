using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine stand-in's static state, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// The full objective of the first level, used to check that the shown text is a growing prefix
	/// of it.
	/// </summary>
	const string Level1Objective = "The City Heights, Western Town is on fire, please help.";

	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test.
	/// </summary>
	public GameTests () {
		Application.sceneBuilder = Program.Build;
		Application.platform = RuntimePlatform.LinuxPlayer;
		PlayerPrefs.all.Clear();
		MilageCalculator.totalDistance = 0;
		Time.timeScale = 1;
	}

	static void Do (params string[] lines) { foreach (var line in lines) Program.Command(line); }
	/// <summary>
	/// Unlike Program's Named, this throws when no object has the name.
	/// </summary>
	static GameObject Obj (string name) { return Resources.FindObjectsOfTypeAll<GameObject>().First(g => g.name == name); }
	static bool Shown (string name) { return Obj(name).activeInHierarchy; }
	static string TextOf (string name) { return Obj(name).GetComponent<Text>().text; }
	static string SpriteOf (string name) { return Obj(name).GetComponent<Image>().sprite.name; }
	static Vector3 At (string name) { return Obj(name).transform.position; }
	/// <summary>
	/// Rounding comes before the modulo, so a heading of 359.6 degrees becomes 360 % 360 = 0.
	/// </summary>
	static int Yaw (Transform t) { var f = t.forward; return (int) MathF.Round(MathF.Atan2(f.x, f.z) * 180 / MathF.PI + 360) % 360; }

	static string Printed (params string[] lines) {
		var before = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		// Console.Out is restored even when a command throws, so later output is not lost in the
		// writer.
		try { Do(lines); } finally { Console.SetOut(before); }
		return printed.ToString();
	}

	/// <summary>
	/// 0.1 s is five frames, enough for the first frame to run every script's Start.
	/// </summary>
	static void Load (int scene) { Application.LoadLevel(scene); Do("wait 0.1"); }

	// Loads a level and closes its objective, as the player does.
	static void Play (int scene) { Application.LoadLevel(scene); Do("wait 1.1", "Main Camera.hideObjective"); }

	[Fact]
	public void MainMenuPlaysQuitsAndOpensPages () {
		Load(1);
		Assert.Contains("Application.OpenURL market://details?id=com.example.rescuegame", Printed("MainMenu.rateGame"));
		Assert.Contains("Application.OpenURL https://play.google.com/", Printed("MainMenu.moreGames"));
		Do("ExitDialog.SetActive 1", "MainMenu.ExitbuttonNo");
		Assert.False(Shown("ExitDialog"));
		Assert.Contains("Application.Quit", Printed("ExitDialog.SetActive 1", "MainMenu.ExitbuttonYes"));
		Do("ExitDialog.SetActive 0", "MainMenu.Playbutton");
		Assert.Equal(2, Application.loadedLevel);
	}

	// Types a name and an age into the form's keyboards, then taps OK.
	static void FillDetails (string name, string age) {
		Load(1);
		Console.SetIn(new StringReader(name + "\n" + age + "\n"));
		Do("PlayerDetails.Event_button_Name_handle", "wait 0.1", "PlayerDetails.Event_button_Age_handle", "wait 0.1", "PlayerDetails.Ok_Click");
	}

	[Fact]
	public void PlayerDetailsAreStored () {
		FillDetails("Ana", "12");
		Assert.Equal("Ana", PlayerPrefs.all["Player_name"]);
		// Player_data 1 marks the details as stored.
		Assert.Equal((12, 1), (PlayerPrefs.GetInt("Player_age"), PlayerPrefs.GetInt("Player_data")));
	}

	[Fact]
	public void EmptyDetailsFieldStoresNothing () {
		FillDetails("Ana", "  ");
		// A blank age stores nothing at all, not even the name.
		Assert.Empty(PlayerPrefs.all);
	}

	[Fact]
	public void MainMenuIgnoresTapsBehindTheExitDialog () {
		Load(1);
		// While the dialog shows, none of these taps prints anything or loads a scene.
		Assert.Equal("", Printed("ExitDialog.SetActive 1", "MainMenu.Playbutton", "MainMenu.moreGames", "MainMenu.confomExit"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AndroidMainMenuAlternatesVideoAds () {
		Application.platform = RuntimePlatform.Android;
		Load(1);
		// The flag flips on each load of the menu: 1 the first time, 0 the next.
		Assert.Equal(1, PlayerPrefs.GetInt("ads_vid"));
		Load(1);
		Assert.Equal(0, PlayerPrefs.GetInt("ads_vid"));
	}

	[Fact]
	public void LevelSelectionPicksUnlockedLevels () {
		Load(2);
		// A first visit unlocks just one level, so only Lock1 is hidden.
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Assert.False(Shown("Lock1"));
		Assert.All(Enumerable.Range(2, 9), i => Assert.True(Shown("Lock" + i)));
		// Button index 0 is the first level, which is scene 4.
		Do("LevelSelection.CheckLevelIslocked 0");
		Assert.Equal((4, 4), (PlayerPrefs.GetInt("level"), Application.loadedLevel));
		Load(2);
		Do("LevelSelection.backButton");
		Assert.Equal(1, Application.loadedLevel);
		Load(2);
		PlayerPrefs.SetInt("level", 7);
		// selectButton loads the stored level number as the scene index.
		Do("LevelSelection.selectButton");
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void LockedLevelIsNotLoaded () {
		Load(2);
		// Index 1 is the second level, still locked while "levels" is 1.
		Do("LevelSelection.CheckLevelIslocked 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Shown("Loading"));
	}

	[Fact]
	public void LevelStartTypesObjectiveFreezesAndTimes () {
		Application.LoadLevel(4);
		Do("wait 1.1");
		string typed = TextOf("Objective");
		Assert.True(typed.Length > 5);
		// xUnit takes the expected start first, so this checks that the typed text is a prefix of
		// the full objective, typing still under way.
		Assert.StartsWith(typed, Level1Objective);
		Assert.Equal(0, Time.timeScale);
		Do("wait 1", "Main Camera.hideObjective");
		Assert.Equal(typed, TextOf("Objective"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("Objective"));
		Do("wait 10");
		// Ten seconds of play at time scale 1 is 500 frames, and the timer stores the whole
		// seconds.
		Assert.Equal(10, PlayerPrefs.GetInt("Seconds"));
	}

	[Fact]
	public void PauseResumeRestartNextAndMainMenu () {
		Play(4);
		Do("Main Camera.PauseGame");
		Assert.True(Shown("PauseDialog"));
		Assert.Equal(0, Time.timeScale);
		Do("wait 3");
		// With time scale 0 each frame's deltaTime is 0, so the timer stands still.
		Assert.Equal(0, PlayerPrefs.GetInt("Seconds"));
		Do("Main Camera.ResumeGame");
		Assert.False(Shown("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		var max = Obj("Max");
		Do("Main Camera.PauseGame", "Main Camera.RestartGame", "wait 0.1");
		Assert.Equal((4, 1f), (Application.loadedLevel, Time.timeScale));
		// Restart reloads the same scene, so a new Max object replaces the old one.
		Assert.NotSame(max, Obj("Max"));
		Do("Main Camera.NextButton", "wait 0.1");
		Assert.Equal(5, Application.loadedLevel);
		Do("Main Camera.MainMenuButton");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PausingIsRefusedAfterGameOver () {
		Play(4);
		// Message 1 ends the game as a win; after that, a pause is refused.
		Do("Main Camera.GameOverMessage 1", "Main Camera.PauseGame");
		Assert.False(Shown("PauseDialog"));
		Assert.False(GameController.IsGamePaused);
	}

	[Fact]
	public void HornLightsViewMuteAndSteeringSwitch () {
		Play(4);
		Assert.Contains("sound: hornSound", Printed("Main Camera.horn"));
		var follow = Obj("Main Camera").GetComponent<SmoothFollow>();
		string[] taps = { "Main Camera.lightsSwitch", "Main Camera.viewSwitch", "Main Camera.audioMute", "Main Camera.selectSteering" };
		Do(taps);
		// Each tap flips one switch, and the second round below flips every one back.
		Assert.Equal(("lights-off", 1, 12f, 15f, "box", 1, 1), (SpriteOf("Lights"), PlayerPrefs.GetInt("lights"), follow.distance, follow.height, SpriteOf("Mute"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("tilt")));
		Do(taps);
		Assert.Equal(("lights-on", 0, 11f, 5f, "tick-mark", 0, 0), (SpriteOf("Lights"), PlayerPrefs.GetInt("lights"), follow.distance, follow.height, SpriteOf("Mute"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("tilt")));
	}

	[Fact]
	public void WinShowsTimeDistanceAndScoreAndUnlocksNextLevel () {
		PlayerPrefs.SetInt("Score", 500);
		Play(4);
		Do("joystick 0 0.3", "wait 62", "Main Camera.GameOverMessage 1");
		Assert.True(Shown("GameOverDialog"));
		// 62 seconds show as minutes and seconds, "1 : 2"; a starting Score of 500 is shown as
		// 1500.
		Assert.Equal(("1 : 2", "0.09Km", "1500", "mission-complete"), (TextOf("Time"), TextOf("Distance"), TextOf("Score"), SpriteOf("GameOverImage")));
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.True(Shown("Next"));
		Assert.False(Shown("GameControls"));
	}

	[Fact]
	public void UnlockIsNeverLoweredAndLastLevelHidesNext () {
		PlayerPrefs.SetInt("levels", 5);
		Play(4);
		Do("Main Camera.GameOverMessage 1");
		// Winning the first level leaves a higher unlock of 5 as it is.
		Assert.Equal(5, PlayerPrefs.GetInt("levels"));
		Play(13);
		Do("Main Camera.GameOverMessage 1");
		// Winning scene 13, the tenth level, stores 11, and no Next is offered.
		Assert.Equal(11, PlayerPrefs.GetInt("levels"));
		Assert.False(Shown("Next"));
	}

	[Fact]
	public void TimesUpAtTheLevelsLimit () {
		Play(4);
		// After 178 of the level's 180 seconds the game is still running; two more seconds reach
		// the limit, shown as "3 : 0".
		Do("wait 178");
		Assert.False(Shown("GameOverDialog"));
		Do("wait 2");
		Assert.Equal(("TIMES-UP", "3 : 0"), (SpriteOf("GameOverImage"), TextOf("Time")));
		Assert.False(Shown("Next"));
		Assert.True(GameController.IsGameOver);
	}

	[Fact]
	public void DrowningStopsTheCameraAndCrashesTwoSecondsLater () {
		Play(4);
		// Max's collider is passed to the water's trigger.
		Do("Water.OnTriggerEnter Max");
		Assert.False(Obj("Main Camera").GetComponent<SmoothFollow>().enabled);
		Assert.Equal((-8f, -20f), (At("Max").y, At("Max").z));
		Do("wait 1.9");
		Assert.False(Shown("GameOverDialog"));
		// The crash comes two seconds after drowning: 1.9 s is too early, 2.1 s is enough.
		Do("wait 0.2");
		Assert.Equal("car-crashed", SpriteOf("GameOverImage"));
		Assert.False(Shown("Next"));
	}

	[Fact]
	public void JoystickWalksBacksAndTurnsMaxAndCountsDistance () {
		Play(4);
		// Forward at 100 frames a second and back at 50 count the same 3 units, in kilometres.
		Do("joystick 0 0.3");
		for (int i = 0; i < 100; i++) Application.Frame(0.01f);
		Assert.Equal(1.5f, At("Max").z, 2);
		Do("joystick 0 -0.5", "wait 1");
		Assert.Equal(0f, At("Max").z, 2);
		Assert.Equal(0.003f, MilageCalculator.totalDistance, 5);
		Do("joystick 0.6 0", "wait 1");
		// Turning runs at 50 degrees a second either way, so half a second at -0.6 takes 50 back
		// to 25.
		Assert.Equal(50, Yaw(Obj("Max").transform));
		Do("joystick -0.6 0", "wait 0.5");
		Assert.Equal(25, Yaw(Obj("Max").transform));
	}

	[Fact]
	public void JoystickRunsInTheOverlapAndStandsInTheDeadBand () {
		Play(4);
		Do("joystick 0 0.55", "wait 1");
		// 0.55 moves 3.5 units in one second, while the small deflection after it moves nothing
		// and Max stays on the ground.
		Assert.Equal(3.5f, At("Max").z, 2);
		Do("joystick 0.05 0.1", "wait 1");
		Assert.Equal(3.5f, At("Max").z, 2);
		Assert.Equal(0f, At("Max").y);
	}

	[Fact]
	public void SlowCreepAddsNoDistance () {
		Play(4);
		var max = Obj("Max").transform;
		for (int i = 0; i < 50; i++) {
			// Moving the transform directly covers 0.5 units a second (0.01 per 0.02 s frame),
			// slow enough that no distance is counted.
			max.position = max.position + new Vector3(0, 0, 0.01f);
			Application.Frame(0.02f);
		}
		Assert.Equal(0f, MilageCalculator.totalDistance);
	}

	[Fact]
	public void PunchFellsTheCitizenAheadAndPaysAfterTheCoins () {
		Play(4);
		// From the start citizen1 is 3 units away and out of reach; after walking 1.5 units
		// forward, a punch fells it.
		Do("Max.punching", "wait 1.5");
		Assert.True(Shown("citizen1"));
		Do("joystick 0 0.3", "wait 1", "joystick 0 0", "Max.punching", "wait 0.1");
		Assert.False(Shown("citizen1"));
		Assert.True(Shown("citizen1Dead(Clone)"));
		Assert.Equal(3f, At("citizen1Dead(Clone)").z);
		Assert.True(Shown("CoinFall"));
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
		// The 500 points and the kill are counted only when the coin fall ends, one second later.
		Do("wait 1");
		Assert.Equal((500, 1), (PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("kills")));
		Assert.False(Shown("CoinFall"));
		Assert.All(Enumerable.Range(2, 4), i => Assert.True(Shown("citizen" + i)));
	}

	[Fact]
	public void PunchWithNobodyAheadChangesNothing () {
		Play(4);
		// Facing 270 degrees, toward -x, no citizen stands ahead.
		Obj("Max").transform.rotation = Quaternion.Euler(0, 270, 0);
		Do("Max.punching", "wait 1.5");
		Assert.All(Enumerable.Range(1, 5), i => Assert.True(Shown("citizen" + i)));
		Assert.False(Shown("CoinFall"));
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void CameraAnglesCycleInFivePresses () {
		Play(4);
		var pivot = Obj("CameraPivot").transform;
		var cameras = new[] { Obj("Camera1").GetComponent<Camera>(), Obj("Camera2").GetComponent<Camera>() };
		// Each press turns the pivot 90 degrees, so four presses come back to 0 with the first
		// camera still on; the fifth press switches cameras.
		foreach (int yaw in new[] { 90, 180, 270, 0 }) {
			Do("CameraPivot.UpdateAngles");
			Assert.Equal(yaw, Yaw(pivot));
		}
		Assert.Equal((true, false), (cameras[0].enabled, cameras[1].enabled));
		Do("CameraPivot.UpdateAngles");
		Assert.Equal((false, true), (cameras[0].enabled, cameras[1].enabled));
	}
}
