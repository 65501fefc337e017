/*
 * Moves forward each frame. On a click or Space press, Drift sets a target yaw that alternates
 * between rotationAngleRight and rotationAngleLeft, and the whole transform is lerped toward it.
 */
using UnityEngine;

public class NewPlayerScript1 : MonoBehaviour
{

    public float speed = 8.0f;
    public float rotationSpeed = 200.0f;
    public float rotationAngleRight;
    public float rotationAngleLeft;

    private Vector3 direction;
    Quaternion targetRotation = Quaternion.identity;
    Vector3 angle;

    void Start()
    {
        direction = Vector3.forward;
        // angle only records which target was used last. Its y starts at 0, so the first press
        // uses rotationAngleRight.
        angle = transform.rotation.eulerAngles;
        angle.y = 0;
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0) ||
            Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log("Rotating");
            // If rotationAngleRight is 0, angle.y stays 0 and every press picks the right angle.
            if (angle.y == 0)
            {
                Drift(new Vector3(0, rotationAngleRight, 0));
                angle.y = rotationAngleRight;

                // The offset applies only on the frame of the press, giving (0.5, 0, 1.5); the
                // next frame without input resets direction to forward.
                direction = direction + new Vector3(0.5f, 0, 0.5f);


            }
            else
            {

                Drift(new Vector3(0, rotationAngleLeft, 0));
                angle.y = rotationAngleLeft;

                direction = direction + new Vector3(0.5f, 0, 0.5f);
            }
        }
        else
        {
            Debug.Log("Moving");
            direction = Vector3.forward;
        }
        // The factor is rotationSpeed × deltaTime, about 3.3 at 200 and 60 fps. Quaternion.Lerp
        // clamps it to 1, so the rotation reaches the target in one frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);

        var distance = speed * Time.deltaTime;
        transform.Translate(direction * distance);
    }

    public void Drift(Vector3 rotAngle)
    {

        targetRotation = Quaternion.Euler(rotAngle);

    }

}
