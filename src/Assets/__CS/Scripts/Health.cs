using UnityEngine;
using UnityEngine.SceneManagement;

public class Health : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reloads the game scene 4 seconds after this object starts.
		Invoke ("DownHealth", 4);
	}

	void DownHealth()
	{
		SceneManager.LoadScene ("Game Scene");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
