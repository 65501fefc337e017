/*
 * Moves the chosen car forward each frame once GameManager reports that the game has started. Each
 * click or Space press flips it between two headings. A downward raycast sets gameOver, which
 * GameManager polls; the car counts as on track only while the ray hits an object tagged "Ground".
 * While isRotating is set, Rotate spins the body and leans the chassis and wheels until the yaw
 * leaves the 1–90 degree range, then Straight eases them back. GameManager also writes speed to
 * stop the car.
 */
using UnityEngine;

public class LastPlayerScript : MonoBehaviour
{
   

    public float speed = 10.0f;
    public float turningSpeed = 200.0f;
    /// <summary>
    /// Set to forward and never changed. Translate works in local space, so the car always moves
    /// along its own facing.
    /// </summary>
    private Vector3 direction;


    public GameObject carBase;
    public GameObject chasis;
    public GameObject frontLeftWheel;
    public GameObject frontRightWheel;
    public float leanAngle = 10.0f;

    public bool started;

    public float turnAngle;
    bool isRotating;
    public bool rotate90;


    public bool gameOver;
    /// <summary>
    /// Sign of the yaw rate: +1 turns toward 95, -1 turns back toward 0.
    /// </summary>
    float directionRot;

   
    /// <summary>
    /// Set to 100 while turning and 0 while straight; read through SideSlipAmount.
    /// </summary>
    public float _sideSlipAmount = 2.0f;

    bool click;
    RaycastHit hit;
    Vector3 lastPosition;

    public float SideSlipAmount()
    {
        return _sideSlipAmount;
    }

    // Use this for initialization
    void Start()
    {
        //Moves the Player forward
        direction = Vector3.forward;
        gameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Finds the manager by tag every frame, so an object tagged "Game Manager" must exist.
        started = GameObject.FindGameObjectWithTag("Game Manager").GetComponent<GameManager>().started;

        // A ray of length 25 points down in the car's own frame. If it hits nothing, gameOver
        // keeps its last value.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 25))
        {
			if (hit.collider.gameObject.tag == "Ground" && started==true)
            {
                gameOver = false;
            }

			else if (started==true){
				gameOver=true;
			}
        }
          
          
        if(started){
        transform.Translate(direction * speed * Time.deltaTime);//向前移动

        if (gameOver) {
			// While the car falls, gravity's y is lowered slightly each frame, about 0.0000167 per
			// frame at 60 fps. Physics.gravity is global, so every rigidbody feels the change.
			float currentY= Physics.gravity.y-Time.deltaTime*0.001f;
			Vector3 g=new  Vector3(0,currentY,0);
			Physics.gravity=g;
        }
       
        if (Input.GetMouseButtonDown(0) ||
			Input.GetKeyDown(KeyCode.Space))
		{click=true;
			// turnAngle toggles between two values: the first press aims at 95 degrees and turns
			// positive, and the next press aims back at 0.
			if (turnAngle==0){
				turnAngle=95;
				directionRot=1;
				isRotating=true;
				rotate90=true;
			}
			else{
				turnAngle=0;
				directionRot=-1;
				isRotating=true;
				rotate90=false;}
		}
		else
		{
			click=false;


		}
		if (isRotating){
			Rotate(turnAngle,directionRot);

			_sideSlipAmount=100f;
		}
		else{
			Straight();
			_sideSlipAmount=0;
		}
		// localEulerAngles.y lies in 0–360. Turning back past 0 wraps to near 360, which is above
		// 90, so that also ends the turn. At turningSpeed 200 and 60 fps, each frame adds about
		// 3.3 degrees.
		if(transform.localEulerAngles.y>90f){
			isRotating=false;
		}
		else if(transform.localEulerAngles.y<1f){
			isRotating=false;
		}
    }

 
    }
    
//旋转
    public void Rotate(float angle,float directionR)
    {
        // Yaw changes by directionRot × turningSpeed degrees per second, applied in local angles.
        transform.localEulerAngles += Vector3.up * directionRot * turningSpeed * Time.deltaTime;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
		// The base eases toward turnAngle at rate 3 per second, while the chassis leans toward
		// directionR × 20, which is ±20 degrees.
		carBase.transform.rotation=Quaternion.Euler(new Vector3(0f,Mathf.LerpAngle(carBase.transform.eulerAngles.y,turnAngle,3f*Time.deltaTime),0f));
		chasis.transform.localEulerAngles=Vector3.forward*Mathf.LerpAngle(chasis.transform.localEulerAngles.z,directionR*20,Time.deltaTime);
		GetComponent<Animator>().Play("Skid");
		// While skidding, both front wheels ease toward 40 degrees of world yaw.
		frontLeftWheel.transform.eulerAngles=new Vector3(0,Mathf.LerpAngle(frontLeftWheel.transform.eulerAngles.y,40f,2f*Time.deltaTime),0);
		frontRightWheel.transform.eulerAngles=new Vector3(0,Mathf.LerpAngle(frontRightWheel.transform.eulerAngles.y,40f,2f*Time.deltaTime),0);

    }
	public void Straight()
	{
		carBase.transform.rotation=Quaternion.Euler(new Vector3(0f,Mathf.LerpAngle(carBase.transform.eulerAngles.y,turnAngle,5f*Time.deltaTime),0f));
		chasis.transform.localEulerAngles=Vector3.forward*Mathf.LerpAngle(chasis.transform.localEulerAngles.z,0f,Time.deltaTime);
		GetComponent<Animator>().Play("Move");
		// After a turn, the wheels settle to world yaw 0 on the forward heading, or to 100 on the
		// turned heading.
		if (turnAngle==0){
			frontLeftWheel.transform.eulerAngles=new Vector3(0,Mathf.LerpAngle(frontLeftWheel.transform.eulerAngles.y,0f,6f*Time.deltaTime),0);
			frontRightWheel.transform.eulerAngles=new Vector3(0,Mathf.LerpAngle(frontRightWheel.transform.eulerAngles.y,0f,6f*Time.deltaTime),0);

		}
		else{
				frontLeftWheel.transform.eulerAngles=new Vector3(0,Mathf.LerpAngle(frontLeftWheel.transform.eulerAngles.y,100f,6f*Time.deltaTime),0);
				frontRightWheel.transform.eulerAngles=new Vector3(0,Mathf.LerpAngle(frontRightWheel.transform.eulerAngles.y,100f,6f*Time.deltaTime),0);

		}

	}


}
