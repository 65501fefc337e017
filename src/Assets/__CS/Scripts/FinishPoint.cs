using UnityEngine;

public class FinishPoint : MonoBehaviour {

	private int i;
	public int player;

	// Use this for initialization
	void Start () {

	i=0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		i++;
		if (other.gameObject.tag == "Player")
		{
			player=i;
		}
	}
}
