using UnityEngine;

//this one has all the code crammed into one scripts

[System.Serializable]

//script to control the player object's camera movement (Player.CameraRig)

public class ToggleDistance
{
	/// <summary>
	/// Defaults: quick toggle on, bound to the "g" key; FPSDistance starts at zero.
	/// </summary>
	public ToggleDistance () 
	{
		enableToggleDistance = true;
		FPSKeyInput = "g";
	}
	
	public bool enableToggleDistance;
	public bool lockDistanceWhenToggled;
	public string FPSKeyInput;
	public float FPSDistance;
}

[System.Serializable]
public class MeshHiding
{
	/// <summary>
	/// Defaults: hide when the camera is within 0.5 units, including child renderers. Hiding itself
	/// starts disabled.
	/// </summary>
	public MeshHiding () 
	{
		MeshHideDistance = 0.5f;
		hideAllChildMesh = true;
	}
	
	public bool enableMeshHiding;
	public float MeshHideDistance;
	public GameObject meshObject;
	public bool hideAllChildMesh;
}

[System.Serializable]
public class MCScroll : MonoBehaviour 
{
	/// <summary>
	/// Defaults in the constructor so the serialized inspector values start here; LimitInner starts
	/// at zero.
	/// </summary>
	public MCScroll () 
	{
		enableWheelScrolling = true;
		mouseSpeed = 0.5f;
		scrollSpeed = 1;
		LimitOuter = 15;
		meshHiding = new MeshHiding();
		toggleDistance = new ToggleDistance();
	}
	
	public bool enableWheelScrolling;
	public bool enableCameraCollision;
	public float mouseSpeed;
	public float scrollSpeed;
	public float LimitInner;
	public float LimitOuter;
	
	public MeshHiding meshHiding;
	public ToggleDistance toggleDistance;
	
	private bool activateFPS = false;
	
	private float setDistance;
	
	private MasterCamera mc;
	
	//player mesh components array
	private Component[] rends;
	
	public virtual void Awake () 
	{
		mc = GetComponent("MasterCamera") as MasterCamera;
	}
	
	public virtual void Update () 
	{
		//FPS distance Quick toggle
		if(toggleDistance.enableToggleDistance)
		{
			if(Input.GetKeyDown(toggleDistance.FPSKeyInput))
				activateFPS = !activateFPS;
		}
		//end FPS toggle
		
		//check mouse input and adjust player object preferred distance by limits
		if(enableWheelScrolling)
		{
			// The check is made before the change, so a step can go one mouseSpeed past either
			// limit; the inner side is clamped just below, the outer side is not.
			if(Input.GetAxis("Mouse ScrollWheel") > 0 && mc.preferredDistance >= LimitInner)
				mc.preferredDistance = mc.preferredDistance - mouseSpeed;
			//prevent the player to zoom out infinitely
			else if(Input.GetAxis("Mouse ScrollWheel") < 0 && mc.preferredDistance < LimitOuter)
				mc.preferredDistance = mc.preferredDistance + mouseSpeed;
			
			if(mc.preferredDistance < LimitInner)
				mc.preferredDistance = LimitInner;
		}
		
		//Distance Collision :: check raycast to set actual distance variable
		if(enableCameraCollision)
		{
			// closestHit starts at LimitOuter, the ray length, so any hit is no farther than that.
			bool hitCollider = false;
			Vector3 hitLocation = new Vector3(0, 0, 0);
			RaycastHit hit;
			float closestHit = LimitOuter;
			
			for(int i = 0; i<mc.cameraColliders.Length; i++)
			{
				//only push in if the new smaller distance is greater than the inner distance
				//and if the hit is CLOSER than the stored hit distance or less than preffered distance
				
				//draw a debug line so the end result can be seen
				hitLocation = mc.cameraColliders[i].transform.position - mc.rotationObject.transform.position;
				Debug.DrawRay (mc.rotationObject.transform.position, hitLocation, Color.red);
				
				// Casts from the pivot toward each camera collider point; the nearest hit over all
				// points decides how far in the camera is pulled.
				if(Physics.Raycast (mc.rotationObject.transform.position, hitLocation, out hit, LimitOuter, mc.collisionLayerMask))
				{
					if(closestHit > hit.distance)
						closestHit = hit.distance;
					hitCollider = true;
				}
			}
			
			// A wall only pulls the camera in, never pushes it beyond the preferred distance.
			if(hitCollider && closestHit < mc.preferredDistance)
				setDistance = closestHit;
			else
				setDistance = mc.preferredDistance;
		}
		else //if disabled, set preffered distance
		{
			// Without collision the wanted distance is used as it stands.
			setDistance = mc.preferredDistance;
		}
		
		//even if disabled, if we hit the closer limit, limit it anyway.  "inner" limit is more important.
		if(setDistance < LimitInner)
			setDistance = LimitInner;
		
		//even closer :: local activation of closer distance
		if(activateFPS)
			setDistance = toggleDistance.FPSDistance;
		
		//distance increase check :: , Camera.scroller distance, z position
		float absDistance = (Mathf.Lerp(Mathf.Abs(mc.scroller.transform.localPosition.z), (setDistance), scrollSpeed))*-1f;
		Vector3 scrollerPosition = mc.scroller.transform.localPosition;
		scrollerPosition.z = absDistance;
		mc.scroller.transform.localPosition = scrollerPosition;
		
		//mesh hiding code
		if(meshHiding.enableMeshHiding)
		{
			//mesh hide on
			if(mc.scroller.transform.localPosition.z > (meshHiding.MeshHideDistance*-1))
			{
				if(meshHiding.hideAllChildMesh)
				{
					//auto addresses children!
					rends = meshHiding.meshObject.GetComponentsInChildren(typeof(Renderer));
					for(int j = 0; j<rends.Length; j++)
					{
						rends[j].renderer.enabled = false;
					}
				}
				else
				{
					//attempt to get single mesh object
					(meshHiding.meshObject.GetComponent(typeof(Renderer)) as Renderer).renderer.enabled = false;
				}
			}
			//mesh hide off
			else
			{
				if(meshHiding.hideAllChildMesh)
				{
					//auto addresses children!
					rends = meshHiding.meshObject.GetComponentsInChildren(typeof(Renderer));
					for(int k = 0; k<rends.Length; k++)
					{
						rends[k].renderer.enabled = true;
					}
				}
				else
				{
					//attempt to get single mesh object
					(meshHiding.meshObject.GetComponent(typeof(Renderer)) as Renderer).renderer.enabled = true;
				}
			}
		}
	}
}
