/*
 * Moves forward in local space each frame. A click or Space press records the starting local yaw
 * and sets isRotating in either branch. Rotate then spins the body at speed degrees per second
 * while easing the base and chassis. Once the yaw has moved more than 10 degrees from the start,
 * Straight eases them back.
 */
using UnityEngine;

public class NewPlayerScript3 : MonoBehaviour {

	public float speed = 8.0f;
	Vector3 direction;
	Vector3 rotatingVector;

	public bool isRotating;

	public GameObject baseOfCar;
	public GameObject chasis;
	public GameObject leftWheel;
	public GameObject rightWheel;


	// Use this for initialization
	void Start () {
		
		direction = Vector3.forward;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Space.Self makes forward follow the current yaw, so turning changes the path.
		transform.Translate (direction * speed * Time.deltaTime,Space.Self);

		if (Input.GetMouseButtonDown(0) ||
			Input.GetKeyDown(KeyCode.Space))
		{
			rotatingVector = transform.localEulerAngles;
			if (transform.eulerAngles.y == 0)
			{
				isRotating = true;



			}
			else
			{
				isRotating = true;


			}
		}

		if (isRotating)
		{
			Rotate();
		}
		else
		{
			Straight();
		}

		Debug.Log(transform.eulerAngles.y);

		// DeltaAngle returns the signed shortest difference, so a wrap from 355 to 5 counts as
		// +10, not -350. With speed 8 the yaw gains 8 degrees a second, so a turn lasts about 1.25
		// s.
		if (Mathf.DeltaAngle(rotatingVector.y, transform.localEulerAngles.y) > 10f)
		{
			isRotating = false;
		}
	}

	void Rotate()
	{
		transform.localEulerAngles += Vector3.up * speed * Time.deltaTime;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
		// The base aims near 90 degrees, with a ±1 degree sine wobble at 50 radians per second.
		baseOfCar.transform.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(baseOfCar.transform.localEulerAngles.y, 90 + Mathf.Sin(Time.time * 50f), 2f * Time.deltaTime), 0);
		chasis.transform.localEulerAngles = Vector3.forward * Mathf.LerpAngle(chasis.transform.localEulerAngles.z, 10, 2f * Time.deltaTime);
	}

	void Straight()
	{
		// Eases the base yaw and the chassis roll back to 0 at rate 5 per second.
		baseOfCar.transform.localEulerAngles = Vector3.up * Mathf.LerpAngle(baseOfCar.transform.eulerAngles.y, 0, 5 * Time.deltaTime);
		chasis.transform.localEulerAngles = Vector3.forward * Mathf.LerpAngle(chasis.transform.eulerAngles.z, 0, 5 * Time.deltaTime);
	}
}
