using UnityEngine;

[System.Serializable]

public class MCMouseDampened : MonoBehaviour 
{
	//alter rotationObject with dampened mouse control
	//disables internal camera controls from initialized MasterCamera component
	
	//general settings
	public float damp = 0.5f;
	public float hSpeed = 5;
	public float vSpeed = 5;
	
	private float vVelocity = 0.0f;
	private float hVelocity = 0.0f;
	private float dampHRotation = 0.0f;
	private float dampH = 0.0f;
	private float dampVRotation = 0.0f;
	private float dampV = 0.0f;
	
	private MasterCamera mc;
	
	
	/// <summary>
	/// Must run before MasterCamera uses its own orbit, since this script takes over rotation by
	/// setting the mode to None.
	/// </summary>
	public virtual void Awake () 
	{	
		//get access to master camera component object on same gameObject
		mc = GetComponent("MasterCamera") as MasterCamera;
		
		//disable camera internal camera orbiting
		mc.cameraRotationMode = CameraRotation.None;
	}
	
	
	public virtual void Update () 
	{
		//horizontal rotation dampening
		dampHRotation += (Input.GetAxis("Mouse X") * hSpeed);
		// SmoothDampAngle follows the accumulated target by the shortest way round, so wrapping
		// past 360 does not spin the camera the long way.
		dampH = Mathf.SmoothDampAngle(dampH,dampHRotation,ref hVelocity, damp);
		// Only the smoothed value is clamped; dampHRotation keeps accumulating past the limits, so
		// turning back has to undo that excess first.
		dampH = mc.AngleClamp(dampH, mc.horizontal.minimumAngle, mc.horizontal.maximumAngle);
		float storedH = dampH;
		Vector3 newRotationH = mc.rotationObject.transform.localEulerAngles;
		newRotationH.y = storedH;
		mc.rotationObject.transform.localEulerAngles = newRotationH;
		
		//vertical rotation dampening
		dampVRotation -= (Input.GetAxis("Mouse Y") * vSpeed);
		dampV = Mathf.SmoothDampAngle(dampV,dampVRotation,ref vVelocity, damp);
		dampV = mc.AngleClamp(dampV, mc.vertical.minimumAngle, mc.vertical.maximumAngle);
		float storedV = dampV;
		Vector3 newRotationV = mc.rotationObject.transform.localEulerAngles;
		newRotationV.x = storedV;
		mc.rotationObject.transform.localEulerAngles = newRotationV;
	}
}
