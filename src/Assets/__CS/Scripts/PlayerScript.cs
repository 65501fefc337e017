/*
 * Moves forward constantly. On a click or Space press while isDead is false, it toggles the body's
 * target yaw between 90 and 0 and starts a coroutine that briefly tilts the tyres. Update rotates
 * the body and tyres toward their targets at turningRate degrees per second.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {

	public float moveSpeed = 5;
	public float turningRate=30;
	private Vector3 direction;
	bool isDead;
	public GameObject tyre1,tyre2,chasis;

	Quaternion _targetRotation = Quaternion.identity;
	Quaternion _tyretargetRotation = Quaternion.identity;
	// Use this for initialization
	void Start () {
		direction = Vector3.forward;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown(0) ||
			Input.GetKeyDown(KeyCode.Space))
		{	if (isDead==false){
			// An exact test for yaw 0, so a press in the middle of a turn sends the body back
			// toward 0.
			if (transform.rotation.eulerAngles.y == 0){
				SetBlendedEulerAngles(new Vector3(0,90,0));
				StartCoroutine("RightTurnWheel");
            }
            
			else
			{
				SetBlendedEulerAngles(new Vector3(0,0,0));
				StartCoroutine("LeftTurnWheel");
			}}
		}	
		// At 30 degrees per second, the 90 degree turn takes 3 seconds. Translate works in local
		// space, so the path curves as the body turns.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, _targetRotation ,turningRate * Time.deltaTime);
		tyre1.transform.rotation = Quaternion.RotateTowards(tyre1.transform.rotation, _tyretargetRotation, turningRate * Time.deltaTime);
		tyre2.transform.rotation = Quaternion.RotateTowards(tyre2.transform.rotation, _tyretargetRotation, turningRate * Time.deltaTime);

		var distance = moveSpeed * Time.deltaTime;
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
	IEnumerator RightTurnWheel()
	{
		SetBlendedEulerAnglesTyres(new Vector3(0, 30, 0));
		// For 0.5 s direction is (0, 0, 2), which doubles the forward speed. The left turn uses
		// (1, 0, 1) instead, a diagonal.
		direction= Vector3.forward + new Vector3(0,0,1);
		yield return new WaitForSeconds (0.5f);
		// The tyres end at world yaw 90, matching the body's target.
		SetBlendedEulerAnglesTyres(new Vector3(0, 90, 0));
		direction = Vector3.forward;
	}
	IEnumerator LeftTurnWheel()
	{
		SetBlendedEulerAnglesTyres(new Vector3(0, -30, 0));
		
		direction= Vector3.forward + new Vector3(1,0,0);
		yield return new WaitForSeconds (0.5f);
		SetBlendedEulerAnglesTyres(new Vector3(0, 0, 0));
		direction = Vector3.forward;
	}
}
