/*
 * Runs one play session. Start shows the main menu and enables one level object chosen from the
 * saved "Current Level". Each frame, Update polls the player's LastPlayerScript and the
 * FinishPoint counter to switch to the game-over or complete screens, and the button handlers swap
 * the UI panels. The level number and the sound flag live in PlayerPrefs, which is how they
 * outlast a scene reload. NextLevel and Retry reload "Game Scene", so Start runs again with the
 * saved level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// LastPlayerScript reads started every frame to decide whether the car moves.
	/// </summary>
	public bool started,gameComplete,gameOver;
	public GameObject mainMenu, settings, carSelector, gameCompleteUI, loading, gameOverUI, mainCanvas, carContainer, menu;
	public GameObject explosion;
	public Text currentLevelText;
	public Slider level;
	public Toggle soundToggle;

	public GameObject[] levels;
	/// <summary>
	/// Indexed with num, the index of the enabled level, so it needs an entry for each level that
	/// can be chosen.
	/// </summary>
	public float[] levelLength;

	public GameObject playerManager;

	private int num;

	// Use this for initialization
	void Start () {
		Debug.Log("KAI SHI YOU XI");

		mainMenu.SetActive (true);
		settings.SetActive (false);
		carSelector.SetActive (false);
		loading.SetActive (false);
		gameCompleteUI.SetActive (false);
		gameOverUI.SetActive (false);
		menu.SetActive (false);
		carContainer.SetActive (false);

		explosion.SetActive (false);
		// GetInt gives 0 for a missing key, so a fresh save shows 0 here until Update rewrites the
		// text on the next frame.
		currentLevelText.text = PlayerPrefs.GetInt ("Current Level").ToString ();

		if (PlayerPrefs.GetInt ("Sound") == 1)
		{
			soundToggle.isOn = true;

		}
		else
		{
			
			soundToggle.isOn = false;
		}

        // A missing key reads as 0. Clamping it to 1 keeps the level index used below at 0 or
        // more.
        if (PlayerPrefs.GetInt("Current Level") < 1)
        {
            PlayerPrefs.SetInt("Current Level", 1);
        }

		// Past level 16, a level is picked at random. The int overload of Random.Range excludes
		// its upper bound, so randomNum is 0 to 14.
		if (PlayerPrefs.GetInt("Current Level") > 16) {	
            int randomNum = Random.Range(0, 15);

			for (int i = 0; i < levels.Length; i++) {
				
				levels [i].SetActive (false);
			}

            levels[randomNum].SetActive (true);
            num = randomNum;
		} else {
            for (int i = 0; i < levels.Length; i++)
            {

                levels[i].SetActive(false);
            }
            
            // Level 5 enables levels[4], so levels needs at least 16 entries for the levels up to
            // 16.
            levels[PlayerPrefs.GetInt("Current Level")-1].SetActive(true);
            num = PlayerPrefs.GetInt("Current Level") - 1;
        }
           
			
	}
	
	// Update is called once per frame
	void Update () {
		
		// The sound flag is applied every frame by pausing the global AudioListener, so a change
		// made by Sound() takes effect on the next frame.
		if (PlayerPrefs.GetInt ("Sound") == 1)
		{
			AudioListener.pause = false;
		}

		else
		{
			AudioListener.pause = true;
		}
		// Returns early while no player exists, such as after CarSelectorOpen destroys it, so the
		// checks below never run without a car.
		if (GameObject.FindGameObjectWithTag ("Player") == null) return;
		// Falling off is checked first. Next, a finish counter above 1 means the player entered
		// the finish after another collider, which counts as a loss. A count of exactly 1 is a
		// win. gameOver and gameComplete keep a branch from firing once the other outcome is set.
		if (GameObject.FindGameObjectWithTag ("Player").GetComponent <LastPlayerScript> ().gameOver == true && gameComplete == false) {
			gameOver = true;
			GameOver ();
		} else if (GameObject.FindGameObjectWithTag ("Finish Point").GetComponent <FinishPoint> ().player > 1 && gameComplete == false) {
			gameOver = true;
			GameOver ();
		} else if (GameObject.FindGameObjectWithTag ("Finish Point").GetComponent <FinishPoint> ().player == 1 && gameOver == false) {
			gameComplete = true;
			GameCompleteStart ();
		}

		// The progress slider gains levelLength[num] per second while the car moves. For example,
		// a value of 0.05 fills a 0-to-1 slider in 20 seconds.
		if (GameObject.FindGameObjectWithTag ("Player").GetComponent <LastPlayerScript> ().speed > 0) {
			level.value = level.value + levelLength [num] * Time.deltaTime;
		} else {
			level.value = level.value;
		}

		currentLevelText.text = PlayerPrefs.GetInt ("Current Level").ToString ();

	}

	/// <summary>
	/// Writes 1 or 0, which Start and Update read back.
	/// </summary>
	public void Sound(){
		if (soundToggle.isOn){
			PlayerPrefs.SetInt ("Sound", 1);
		}
		else
			PlayerPrefs.SetInt ("Sound", 0);
	}

	public void Play() {
		started = true;
		mainMenu.SetActive (false);
		menu.SetActive (true);
		explosion.SetActive (false);
	}

	public void Close() {
		mainMenu.SetActive (true);
		settings.SetActive (false);
		carSelector.SetActive (false);
		loading.SetActive (false);
		gameCompleteUI.SetActive (false);
		gameOverUI.SetActive (false);
		mainCanvas.SetActive (true);
		menu.SetActive (false);
		carContainer.SetActive (false);

		explosion.SetActive (false);


		if (PlayerPrefs.GetInt("Current Level") > 16) {	
			int randomNum = Random.Range(0, 15);

			for (int i = 0; i < levels.Length; i++) {
				
				levels [i].SetActive (false);
			}

			levels[randomNum].SetActive (true);
			num = randomNum;
		} else {
			for (int i = 0; i < levels.Length; i++)
			{

				levels[i].SetActive(false);
			}
            Debug.Log("Main Menu");
            levels[PlayerPrefs.GetInt("Current Level") - 1].SetActive(true);
		}
	}

	public void SettingsOpen() {
		mainMenu.SetActive (false);
		settings.SetActive (true);
		carSelector.SetActive (false);
		loading.SetActive (false);
		gameCompleteUI.SetActive (false);
		gameOverUI.SetActive (false);
		menu.SetActive (false);

		explosion.SetActive (false);
	}

	public void CarSelectorOpen() {
		mainMenu.SetActive (false);
		settings.SetActive (false);
		carSelector.SetActive (true);
		loading.SetActive (false);
		gameCompleteUI.SetActive (false);
		gameOverUI.SetActive (false);
		mainCanvas.SetActive (false);
		menu.SetActive (false);

		explosion.SetActive (false);

		// The car container appears 3 seconds later, through CarContainerWait.
		StartCoroutine ("CarContainerWait");

		for (int i = 0; i < levels.Length; i++) {
			
			levels [i].SetActive (false);
		}

		// With the player gone, Update returns early until SelectCar spawns a new car.
		Destroy (GameObject.FindGameObjectWithTag ("Player"));
	}

	/// <summary>
	/// The index is saved first so that PlayerInstantiate reads the new choice, then the menu is
	/// restored.
	/// </summary>
	public void SelectCar(int car) {
		PlayerPrefs.SetInt ("Current Car", car);
		playerManager.GetComponent <PlayerManager> ().PlayerInstantiate ();
		Close ();
	}

	public void Continue() {
		mainMenu.SetActive (false);
		settings.SetActive (false);
		carSelector.SetActive (false);
		loading.SetActive (true);
		gameCompleteUI.SetActive (false);
		gameOverUI.SetActive (false);
		menu.SetActive (false);

		explosion.SetActive (false);

		// NextLevel reloads the scene, so the panels set above last only until the load ends.
		NextLevel ();
	}

	public void GameOver() {
		mainMenu.SetActive (false);
		settings.SetActive (false);
		carSelector.SetActive (false);
		loading.SetActive (false);
		gameCompleteUI.SetActive (false);
		gameOverUI.SetActive (true);
		menu.SetActive (true);

		explosion.SetActive (false);

		// PlayerStop sets speed to 0 half a second later, which also stops the progress slider.
		StartCoroutine ("PlayerStop");
	}

	public void GameCompleteStart() {
		mainMenu.SetActive (false);
		settings.SetActive (false);
		carSelector.SetActive (false);
		loading.SetActive (false);
		gameCompleteUI.SetActive (true);
		gameOverUI.SetActive (false);

		explosion.SetActive (true);

		StartCoroutine ("PlayerStop");
	}

	public void Quit() {
        Constant.instance.exit();
	}

	public void NextLevel() {

		int levelNum;

		// The level is incremented and saved before the load, so the reloaded Start enables the
		// next level.
		levelNum = PlayerPrefs.GetInt ("Current Level");
		levelNum++;
		PlayerPrefs.SetInt ("Current Level", levelNum);
		SceneManager.LoadScene ("Game Scene");
	}

	public void Retry() {
		SceneManager.LoadScene ("Game Scene");
	}

	private IEnumerator PlayerStop() {
		// The car keeps moving for this half second before it is stopped.
		yield return new WaitForSeconds(0.5f);
		GameObject.FindGameObjectWithTag ("Player").GetComponent <LastPlayerScript> ().speed = 0;
	
	}

	private IEnumerator CarContainerWait() {
		yield return new WaitForSeconds(3);
		carContainer.SetActive (true);

	}
}
