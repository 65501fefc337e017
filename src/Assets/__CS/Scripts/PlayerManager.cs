using UnityEngine;

public class PlayerManager : MonoBehaviour {

	public GameObject[] players;

	// Use this for initialization
	void Start () {
		// Current Car indexes players. A missing key reads 0, which picks the first prefab.
		Instantiate(players[PlayerPrefs.GetInt ("Current Car")]);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayerInstantiate() {

		Instantiate (players[PlayerPrefs.GetInt ("Current Car")]);
	}
}
