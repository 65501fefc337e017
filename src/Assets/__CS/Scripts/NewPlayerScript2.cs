/*
 * Moves forward until a click or Space press. It then follows a quadratic Bezier curve from the
 * current position, through a control point offset by (2.5, 0, 10), to an end point offset by (5,
 * 0, 10), facing the end point as it goes.
 */
using UnityEngine;

public class NewPlayerScript2 : MonoBehaviour {


	private Vector3 direction;
	public float speed = 8.0f;

	public Vector3 targetRotationSP;
	public Vector3 targetRotationMP;
	public Vector3 targetRotationFP;

	public bool startRotation;
	float count=0;

	// Use this for initialization
	void Start () {
		direction = Vector3.forward;
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0) ||
			Input.GetKeyDown(KeyCode.Space)){
			startRotation = true;
			count = 0;
			
			targetRotationSP = transform.position;
			targetRotationFP = targetRotationSP + new Vector3 (5f, 0f, 10f);
			targetRotationMP = targetRotationSP + new Vector3 (2.5f, 0f, 10f);
		}

		// count can pass 1 on its last step, but Vector3.Lerp clamps t to 1, so that step lands on
		// the end point. Unity's Vector3 == allows a tiny tolerance, so this check then ends the
		// curve.
		if(startRotation && transform.position==targetRotationFP)
		{
			startRotation=false;
		}
		if (startRotation) {

			if (count < 1) {
				count += 1 * Time.deltaTime;
				var m1 = Vector3.Lerp (targetRotationSP, targetRotationMP, count);
				var m2 = Vector3.Lerp (targetRotationMP, targetRotationFP, count);

				// A lerp between two lerps traces a quadratic Bezier curve. count grows by
				// deltaTime, so the curve takes about 1 second. At count 0.5, the position is
				// 0.25·SP + 0.5·MP + 0.25·FP.
				transform.position = Vector3.Lerp (m1, m2, count);
				transform.LookAt (targetRotationFP);
			}

		} else {
			var distance = speed * Time.deltaTime;
			transform.Translate (direction * distance);
		}
	}
}
