using UnityEngine;

public class CameraFollower : MonoBehaviour {
	public Transform target;	//target that the camera will follow
	public float smooth = 0.3f;
	private float yVelocity = 0.0f;
	private float xVelocity = 0.0f;
	public int cameraMode = 1;
	
	public float yAngle;
	public float xAngle;
	
	public Camera camMain;
	public Camera cam1;	//farther from ship
	[System.NonSerialized]
	public static float cameraDistance = 3.5f;
	[System.NonSerialized]
	public static Vector3 cameraTargetOffset = new Vector3(0f,2f,0f);	//distance from target to deviat look at current
	[System.NonSerialized]
	public static Vector3 cameraOffset = new Vector3(0f,2f,0f);	//deviate look at xyz
	private float mouselookX;
	private float mouselookY;
	private float lastMouseX;
	private float lastMouseY;
	private float mouseXTotal;
	private float mouseYTotal;

	void Start () {
 	}
	void Update () {
		// Look input is read only outside Oculus mode.
		if(theOracle.prefsOculusMode == false) {	//if not oculus controls
			mouselookX = Input.GetAxis("xbox look x") * Time.deltaTime * 6;
			// Vertical look accumulates across frames, while horizontal look is rebuilt each
			// frame.
			mouselookY += Input.GetAxis("xbox look y") * Time.deltaTime * 40;
			if(Input.GetButton("Fire2")) {
				mouselookX = Input.GetAxis("Mouse X") * Time.deltaTime * 0.003f;
				mouselookY -= Input.GetAxis("Mouse Y") * Time.deltaTime * 0.05f;
			}
			//if no mouselookX reset to null for instant camera
			if(Input.GetAxis("xbox look x") == 0 && Input.GetAxis("xbox look y") == 0 && Input.GetButton("Fire2") == false) mouselookX = 0;
		}
		
		// Without manual look the yaw eases toward the target's yaw; with it, the huge smooth time
		// almost freezes the follow so the view is not pulled back.
		if(Input.GetButton ("Fire2") == false && Input.GetAxis ("xbox look x") == 0)yAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
		else yAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, 10000000000L);
		
		Vector3 position = target.position;
		Vector3 destination = position + cameraTargetOffset;		
		// Yaw 0 places the camera 3.5 units behind the target on -z, then cameraOffset raises it
		// 2.
		position += Quaternion.Euler (0,yAngle,0) * new Vector3(0f,0f,-cameraDistance);		//			local angle, 				distance away from target 
		transform.position = position + cameraOffset;
		transform.LookAt(destination);
		 // Applied after LookAt, so look input tilts relative to the target view; skipped when
		 // timeScale is 0.5 or less.
		 if(theOracle.prefsOculusMode == false)	if (Time.timeScale > 0.5f) transform.Rotate(mouselookY,mouselookX*20,0);	//don't modify cam angles if paused
	}
}
