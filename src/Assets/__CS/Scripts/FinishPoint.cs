using UnityEngine;

public class FinishPoint : MonoBehaviour {

	private int arrivals;
	public int player;

	// Use this for initialization
	void Start () {

	arrivals=0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		// Counts every entrant, so player records the Player's finishing place, 1 for first.
		arrivals++;
		if (other.gameObject.tag == "Player")
		{
			player=arrivals;
		}
	}
}
