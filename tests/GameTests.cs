/*
 * Plays the game through the example host as a user would: Program.Start loads the scenes,
 * Program.Command waits, taps and clicks, and the asserts read the GameManager and car found by
 * tag, PlayerPrefs and the recorded Android calls. The engine, saved settings and call log are
 * static, so the tests run one at a time and each one begins by wiping PlayerPrefs and restarting.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the example joins it: its scenes, frames and commands.
public class GameTests {
	/// <summary>
	/// Looked up on every use because each scene load clears the objects and builds a new
	/// GameManager.
	/// </summary>
	static GameManager gm => GameObject.FindGameObjectWithTag("Game Manager").GetComponent<GameManager>();
	/// <summary>
	/// The prefab cars sit under an inactive parent, so only a spawned car is found.
	/// </summary>
	static LastPlayerScript car => GameObject.FindGameObjectWithTag("Player").GetComponent<LastPlayerScript>();

	/// <summary>
	/// The answer from Command is dropped, and a failing command returns a message instead of
	/// throwing, so a failure shows only in a later assert.
	/// </summary>
	static void Run(params string[] commands) {
		foreach (var c in commands) Program.Command(c);
	}

	// A fresh start up to the main menu of Game Scene.
	static void Menu(int level = 0, int sound = 0) {
		PlayerPrefs.DeleteAll();
		if (level > 0) PlayerPrefs.SetInt("Current Level", level);
		PlayerPrefs.SetInt("Sound", sound);
		AndroidJavaObject.calls.Clear();
		Program.Start();
		// Start runs one frame, then 205 more frames pass the advisory screen's hand-over, which
		// the next test places between 3.9 and 4.1 s.
		Run("wait 4.1");
	}

	[Fact]
	public void AdvisoryScreenHandsOverAfterFourSeconds() {
		PlayerPrefs.DeleteAll();
		Program.Start();
		Run("wait 3.9");
		Assert.Equal("Health", Engine.scene);
		Run("wait 0.2");
		Assert.Equal("Game Scene", Engine.scene);
	}

	[Fact]
	public void GameSceneOpensOnTheSavedLevel() {
		Menu(5, 1);
		Assert.True(gm.mainMenu.activeSelf && !gm.menu.activeSelf && gm.soundToggle.isOn);
		Assert.Equal("5", gm.currentLevelText.text);
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, 16).Where(i => gm.levels[i].activeSelf));
		// 20 is beyond the 16 levels; after Retry the test expects one of the first 15 levels to
		// be active and never the last.
		PlayerPrefs.SetInt("Current Level", 20);
		Run("click GameManager.Retry", "wait 0.1");
		Assert.Single(Enumerable.Range(0, 15), i => gm.levels[i].activeSelf);
		Assert.False(gm.levels[15].activeSelf);
	}

	[Fact]
	public void PlayDrivesTheCarAndATapTurnsItRightAndBack() {
		Menu();
		Run("click GameManager.Play", "wait 1");
		// The first track runs to z 16 and the second spans z 10 to 16, so near z 10 the car is at
		// the turn.
		Assert.InRange(car.transform.position.z, 9.5f, 10.5f);
		var slider = gm.level.value;
		Run("tap", "wait 1");
		Assert.InRange(car.transform.eulerAngles.y, 90, 95);
		Assert.InRange(car.transform.position.x, 5, 10);
		Assert.True(gm.level.value > slider);
		Run("tap", "wait 1");
		Assert.True(car.transform.eulerAngles.y < 1 || car.transform.eulerAngles.y > 359);
	}

	[Fact]
	public void MissingTheTurnIsGameOverAndRetryReloadsTheLevel() {
		Menu(3);
		Run("click GameManager.Play", "wait 1.8");
		// With no tap the car runs off the end of the first track at z 16, and it is expected to
		// still be moving when game over shows.
		Assert.True(car.gameOver && gm.gameOverUI.activeSelf && car.speed > 0);
		Run("wait 0.5");
		Assert.Equal(0, car.speed);
		Run("click GameManager.Retry", "wait 0.02");
		Assert.True(gm.mainMenu.activeSelf && !gm.gameOverUI.activeSelf && gm.levels[2].activeSelf && !car.gameOver);
	}

	[Fact]
	public void ReachingTheFinishFirstCompletesTheLevel() {
		Menu();
		// A tap at the turn, then 4 s along +x into the finish trigger at x 30.
		Run("click GameManager.Play", "wait 1", "tap", "wait 4");
		Assert.True(gm.gameCompleteUI.activeSelf && gm.explosion.activeSelf && !gm.gameOverUI.activeSelf);
		Run("wait 0.6");
		Assert.Equal(0, car.speed);
		Run("click GameManager.Continue", "wait 0.02");
		Assert.Equal(2, PlayerPrefs.GetInt("Current Level"));
		Assert.True(gm.mainMenu.activeSelf && gm.levels[1].activeSelf && gm.currentLevelText.text == "2");
	}

	[Fact]
	public void ACarThatReachesTheFinishSecondIsGameOver() {
		Menu();
		var rival = new GameObject("Rival");
		// Its box overlaps the finish trigger and it has a Rigidbody, so the next frame sends
		// OnTriggerEnter for it once, before the player's car arrives.
		rival.transform.position = new Vector3(30, 0.5f, 13);
		rival.AddComponent<BoxCollider>();
		rival.AddComponent<Rigidbody>();
		Run("click GameManager.Play", "wait 1", "tap", "wait 4");
		Assert.True(gm.gameOverUI.activeSelf && !gm.gameCompleteUI.activeSelf);
	}

	[Fact]
	public void TheCarSelectorSpawnsTheChosenCar() {
		Menu();
		var console = new StringWriter();
		Console.SetOut(console);
		Run("click GameManager.CarSelectorOpen", "wait 2.9");
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.False(gm.carContainer.activeSelf);
		Run("wait 0.2");
		Assert.True(gm.carContainer.activeSelf);
		Run("click GameManager.SelectCar 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Current Car"));
		Assert.Equal("Car 1(Clone)", Assert.Single(Engine.objects, o => o.tag == "Player" && o.activeInHierarchy).name);
		Assert.True(gm.mainMenu.activeSelf && gm.levels[0].activeSelf);
		// Engine.Report writes a behaviour's exception to the console under its type name, so none
		// may appear.
		Assert.DoesNotContain("Exception", console.ToString());
		Run("click GameManager.Play", "wait 1");
		Assert.InRange(car.transform.position.z, 9.5f, 10.5f);
		Run("click GameManager.Retry", "wait 0.02");
		Assert.Equal("Car 1(Clone)", car.gameObject.name);
	}

	[Fact]
	public void SettingsSaveTheSoundAndCloseReturnsToTheMenu() {
		Menu(0, 1);
		Run("click GameManager.SettingsOpen", "sound off", "wait 0.02");
		Assert.True(gm.settings.activeSelf && !gm.mainMenu.activeSelf && AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Run("sound on", "wait 0.02", "click GameManager.Close");
		Assert.True(gm.mainMenu.activeSelf && !gm.settings.activeSelf && !AudioListener.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void TheActivityGetsQuitAdsAndBillingAndAnswersUnpaid() {
		Menu();
		var constant = Constant.instance;
		constant.nStatus = 5;
		Run("click GameManager.Quit", "click Constant.openVideo intro", "click Constant.openInsert 2", "click Constant.openBanner", "click Constant.destroyBanner", "click Constant.getStatus", "click Constant.getReward", "click Constant.getJiFei");
		Assert.Equal("exit() openVideo(intro) openInsert(2) setScene(1) openBanner() setScene(0) destroyBanner() getStatus() getReward() getJiFei()",
			string.Join(" ", AndroidJavaObject.calls.Select(c => $"{c.method}({string.Join(", ", c.args)})")));
		Assert.All(AndroidJavaObject.calls, c => Assert.Equal("com.unity.www.MainActivity", c.className));
		// The stub's calls return default, so getStatus overwrites the 5 with 0 and both flags
		// stay false.
		Assert.True(constant.nStatus == 0 && !constant.bReward && !constant.bJiFei);
	}
}
