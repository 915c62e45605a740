using UnityEngine;

//the camera rig (MasterCameraRig) that follows the player and orbits around it; the MC scripts drive it

[System.Serializable]

public class MasterCamera : MonoBehaviour 
{
	/// <summary>
	/// Defaults in the constructor so the presets can set the settings right after AddComponent.
	/// </summary>
	public MasterCamera () 
	{
		preferredDistance = 5;
		cameraRotationMode = CameraRotation.Follow;
		smooth = new Smooth();
		horizontal = new Horizontal();
		vertical = new Vertical();
		//everything but the Ignore Raycast layer
		collisionLayerMask = ~(1 << 2);
	}
	
	public float preferredDistance;
	public CameraRotation cameraRotationMode;
	public Smooth smooth;
	public Horizontal horizontal;
	public Vertical vertical;
	public LayerMask collisionLayerMask;
	
	//object to follow (tagged Player when not set)
	public GameObject player;
	
	//rig parts, built in Awake when not set: locationAdjustment > rotationObject > straferObject > scroller > cam
	public GameObject locationAdjustment;
	public GameObject rotationObject;
	public GameObject straferObject;
	public GameObject scroller;
	public GameObject cam;
	
	//points around the camera that MCScroll casts to
	public GameObject[] cameraColliders;
	
	//the orbit angles, kept from frame to frame so limits past 180 hold
	private float hRotation;
	private float vRotation;
	
	public virtual void Awake () 
	{
		if(!locationAdjustment) locationAdjustment = Part("MC.LocationAdjustment", gameObject);
		if(!rotationObject) rotationObject = Part("MC.RotationPoint", locationAdjustment);
		if(!straferObject) straferObject = Part("MC.StraferPoint", rotationObject);
		if(!scroller) scroller = Part("MC.Scroller", straferObject);
		//the camera looks along the scroller's z, at the pivot
		if(!cam)
		{
			cam = Part("MC.Camera", scroller);
			if(!cam.GetComponent(typeof(Camera)))
				cam.AddComponent(typeof(Camera));
			cam.tag = "MainCamera";
		}
		if(cameraColliders == null || cameraColliders.Length == 0)
		{
			cameraColliders = new GameObject[4];
			cameraColliders[0] = Part("MC.CastUp", cam);
			cameraColliders[0].transform.localPosition = new Vector3(0, 0.5f, 0);
			cameraColliders[1] = Part("MC.CastDown", cam);
			cameraColliders[1].transform.localPosition = new Vector3(0, -0.5f, 0);
			cameraColliders[2] = Part("MC.CastLeft", cam);
			cameraColliders[2].transform.localPosition = new Vector3(-0.5f, 0, 0);
			cameraColliders[3] = Part("MC.CastRight", cam);
			cameraColliders[3].transform.localPosition = new Vector3(0.5f, 0, 0);
		}
	}
	
	//a part that already stands under its name (from an earlier rig on this object) is taken up
	private GameObject Part (string partName, GameObject parent) 
	{
		Transform built = parent.transform.Find(partName);
		if(built)
			return built.gameObject;
		GameObject part = new GameObject(partName);
		part.transform.parent = parent.transform;
		part.transform.localPosition = Vector3.zero;
		part.transform.localRotation = Quaternion.identity;
		return part;
	}
	
	//the presets set the limits after Awake, so the orbit starts within them here
	public virtual void Start () 
	{
		if(!player)
			player = GameObject.FindWithTag("Player");
		transform.position = player.transform.position;
		SetVerticalRotation(AngleClamp(0, vertical.minimumAngle, vertical.maximumAngle));
		SetHorizontalRotation(AngleClamp(0, horizontal.minimumAngle, horizontal.maximumAngle));
	}
	
	public virtual void LateUpdate () 
	{
		//ease to the player's position
		transform.position = Vector3.Lerp(transform.position, player.transform.position, Time.deltaTime * smooth.Location);
		
		//without MCScroll the preferred distance goes straight to the scroller
		if(!GetComponent(typeof(MCScroll)))
		{
			Vector3 scrollerPosition = scroller.transform.localPosition;
			scrollerPosition.z = -preferredDistance;
			scroller.transform.localPosition = scrollerPosition;
		}
		
		//None: other scripts turn the rotationObject
		if(cameraRotationMode == CameraRotation.None)
			return;
		
		//Follow eases to the player's heading, FollowBehind to its whole rotation
		if(cameraRotationMode == CameraRotation.Follow)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, player.transform.eulerAngles.y, 0), Time.deltaTime * smooth.Rotation);
		else if(cameraRotationMode == CameraRotation.FollowBehind)
			transform.rotation = Quaternion.Slerp(transform.rotation, player.transform.rotation, Time.deltaTime * smooth.Rotation);
		
		//orbit angles taking up any turn other scripts gave the rotationObject, turned by the mouse in the mouse modes, always kept within the limits
		hRotation += Mathf.DeltaAngle(hRotation, rotationObject.transform.localEulerAngles.y);
		vRotation += Mathf.DeltaAngle(vRotation, rotationObject.transform.localEulerAngles.x);
		if(cameraRotationMode == CameraRotation.MouseHorizontal || cameraRotationMode == CameraRotation.MouseHorizontalAndVertical)
			hRotation += Input.GetAxis("Mouse X") * horizontal.mouseSensitivity;
		//minus so moving the mouse up tilts the view up
		if(cameraRotationMode == CameraRotation.MouseVertical || cameraRotationMode == CameraRotation.MouseHorizontalAndVertical)
			vRotation -= Input.GetAxis("Mouse Y") * vertical.mouseSensitivity;
		SetHorizontalRotation(AngleClamp(hRotation, horizontal.minimumAngle, horizontal.maximumAngle));
		SetVerticalRotation(AngleClamp(vRotation, vertical.minimumAngle, vertical.maximumAngle));
	}
	
	//bring the angle into -360..360, then clamp it
	public float AngleClamp (float angle, float min, float max) 
	{
		if(angle < -360)
			angle += 360;
		if(angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	
	public void SetHorizontalRotation (float angle) 
	{
		hRotation = angle;
		Vector3 angles = rotationObject.transform.localEulerAngles;
		angles.y = angle;
		rotationObject.transform.localEulerAngles = angles;
	}
	
	public void SetVerticalRotation (float angle) 
	{
		vRotation = angle;
		Vector3 angles = rotationObject.transform.localEulerAngles;
		angles.x = angle;
		rotationObject.transform.localEulerAngles = angles;
	}
}
