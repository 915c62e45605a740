using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MCScroll))]

public class MCZoomPan : MonoBehaviour 
{
	/// <summary>
	/// Defaults: level at the far limit and -50 degrees of x at the near limit, with tilting kept
	/// up for 1 second after a scroll.
	/// </summary>
	public MCZoomPan() 
	{
		farRotation = new Vector3(0, 0, 0);
		nearRotation = new Vector3(-50, 0, 0);
		rotationSpeed = 10f;
		rotationTimeAllowance = 1f;
	}
	
	//maximum downward angle facing downward from the horizon
	public Vector3 farRotation;
	
	//maximum upward angle facing upward towards the sky
	public Vector3 nearRotation;
	
	public float rotationSpeed;
	
	private GameObject mcCam;
	private MCScroll scroll;
	private MasterCamera mc;
	
	private Vector3 targetRotation;
	
	//after this period of time, the default horizontal camera angles will be restored
	private float rotationTimer;
	public float rotationTimeAllowance;
	
	
	public virtual void Awake () 
	{	
		//get access to component "MasterCamera.cs"
		mcCam = GameObject.Find("MC.Camera");
		scroll = GetComponent("MCScroll") as MCScroll;
		mc = GetComponent("MasterCamera") as MasterCamera;
		
		//default rotation at zero, so just set to target rotation
		targetRotation = farRotation + ((nearRotation-farRotation) * ((scroll.LimitOuter - mc.preferredDistance)/(scroll.LimitOuter-scroll.LimitInner)));
	}
	
	public virtual void Update () 
	{
		//check mouse input and adjust player object preferred distance by limits
		if(Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			float percent = ((scroll.LimitOuter - mc.preferredDistance)/(scroll.LimitOuter-scroll.LimitInner));
			
			targetRotation = farRotation + ((nearRotation-farRotation) * percent);
			// Each scroll restarts the window, so the slerp keeps going only for
			// rotationTimeAllowance seconds after the last wheel input.
			rotationTimer = Time.time + rotationTimeAllowance;
		}
		
		//lerp towards the wanted zoom rotation, but only when inside the rotation timer restriction
		if(Time.time < rotationTimer)
		{
			mcCam.transform.localRotation = Quaternion.Slerp(mcCam.transform.localRotation, Quaternion.Euler(targetRotation), Time.deltaTime * rotationSpeed);
		}
	}
}
