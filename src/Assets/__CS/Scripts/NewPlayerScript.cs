/*
 * A car controller that moves forward constantly and starts a two-step turn coroutine on each
 * click or Space. Each coroutine sets target rotations for the chassis and both tyres plus a
 * travel direction, then switches to the final targets 0.6 s later. Update turns the parts toward
 * their targets at turningSpeed degrees per second. Entering a "Wall" trigger hands the body over
 * to physics so it can fall.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerScript : MonoBehaviour {

	public GameObject rightTyre;
	public GameObject leftTyre;
	public GameObject chasis;
	public float speed = 5.0f;
	public float turningSpeed=30.0f;
	private Vector3 direction;

	Quaternion _targetRotation = Quaternion.identity;
	Quaternion _tyretargetRotation = Quaternion.identity;
	Quaternion _chasistargetRotation = Quaternion.identity;
	// Use this for initialization
	void Start () {
		direction = Vector3.forward;
	}
	
	// Update is called once per frame
	void Update () {
	

		if (Input.GetMouseButtonDown(0) ||
			Input.GetKeyDown(KeyCode.Space))
		{	
			// An exact test: the right turn starts only when the chassis yaw is exactly 0. Any
			// other value, including one partway through a turn, starts the left turn.
			if (chasis.transform.rotation.eulerAngles.y == 0){
				StartCoroutine("RightTurnWheel");
			}

			else
			{
				StartCoroutine("LeftTurnWheel");
			}
		}	

			
		
		// RotateTowards moves at most turningSpeed × deltaTime degrees. At 30 and 60 fps that is
		// 0.5 degrees a frame, so a 90 degree swing takes 3 seconds.
		chasis.transform.rotation = Quaternion.RotateTowards(chasis.transform.rotation, _chasistargetRotation ,turningSpeed * Time.deltaTime);
		rightTyre.transform.rotation = Quaternion.RotateTowards(rightTyre.transform.rotation, _tyretargetRotation, turningSpeed * Time.deltaTime);
		leftTyre.transform.rotation = Quaternion.RotateTowards(leftTyre.transform.rotation, _tyretargetRotation, turningSpeed * Time.deltaTime);

		var distance = speed * Time.deltaTime;
		// Translate defaults to local space, so direction is measured against the object's own
		// rotation.
		transform.Translate(direction * distance);



	}

	public void SetBlendedEulerAngles(Vector3 angles)
	{
		_targetRotation = Quaternion.Euler(angles);
	}

	public void SetBlendedEulerAnglesTyres(Vector3 angles)
	{
		_tyretargetRotation = Quaternion.Euler(angles);
	}

	public void SetBlendedEulerAnglesChasis(Vector3 angles)
	{
		_chasistargetRotation = Quaternion.Euler(angles);
	}


	IEnumerator RightTurnWheel()
	{
		SetBlendedEulerAnglesChasis(new Vector3(0, 120, 0));
		SetBlendedEulerAnglesTyres(new Vector3(0, 30, 0));
		// For 0.6 s the car moves along (0.3, 0, 1.5). This vector is not normalized (its length
		// is about 1.53), so the car moves faster than speed during this step.
		direction= Vector3.forward + new Vector3(0.3f,0,0.5f);
		yield return new WaitForSeconds (0.6f);
		// The chassis overshoots to 120 first, then settles at 90.
		SetBlendedEulerAnglesTyres(new Vector3(0, 90, 0));
		SetBlendedEulerAnglesChasis(new Vector3(0, 90, 0));

		direction = Vector3.right;
	}



	IEnumerator LeftTurnWheel()
	{
		SetBlendedEulerAnglesChasis(new Vector3(0, -30, 0));
		SetBlendedEulerAnglesTyres(new Vector3(0, -30, 0));

		direction= Vector3.forward + new Vector3(0.3f,0,0.5f);
		yield return new WaitForSeconds (0.6f);
		SetBlendedEulerAnglesTyres(new Vector3(0, 0, 0));
		SetBlendedEulerAnglesChasis(new Vector3(0, 0, 0));
		direction = Vector3.forward;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Wall") {
			Debug.Log ("Wall");
			// Enabling gravity and disabling kinematic lets the rigidbody fall. Turning off
			// isTrigger makes the box collide as a solid body, so it stops sending trigger events.
			gameObject.GetComponent<Rigidbody> ().useGravity = true;
			gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			gameObject.GetComponent<BoxCollider> ().isTrigger = false;
		}
	}
}
