using UnityEngine;

//provide camera strafing (this is a very simple version of Mario64 camera controls)

[System.Serializable]

public class MCStrafe : MonoBehaviour 
{
	//strafe speed
	public float Speed = 0.5f;

	//stafe movement total distance limit
	public float Limit = 1f;
	
	//smooth movement from center to limit
	public float SmoothSpeed = 5f;
	
	//button inputs (left key and right key can be the same for one button strafe swapping)
	public string LeftKeyInput = "q";
	/// <summary>
	/// Using the same key for both sides turns on one-button swapping between the two sides.
	/// </summary>
	public string RightKeyInput = "e";
	
	private MasterCamera mc;
	
	//strafe object will be "floated" to manage movement
	private float strafeLocation;
	
	//remember strafe object target location
	private float strafeY;
	
	
	
	public virtual void Awake () 
	{	
		//get access to component "MasterCamera.cs"
		mc = GetComponent("MasterCamera") as MasterCamera;
		
		//setup default position (if user only wants single button strafe swap, default is right strafe)
		if(LeftKeyInput == RightKeyInput)
		{
			// Single-button mode never rests at the centre; it swaps between +Limit and -Limit.
			strafeLocation = Limit;
		}
		else //(if user is NOT using single strafe button, default is centered)
		{
			strafeLocation = 0;
		}
		
		//store current object Y position
		strafeY = GameObject.Find("MC.StraferPoint").transform.localPosition.y;
	}
	
	
	public virtual void Update () 
	{
		//EXPERIMENTAL : this toggles the strafe left and right if the user only gives one button input for the left and right
		if(LeftKeyInput == RightKeyInput)
		{
			if(Input.GetKeyDown(RightKeyInput))
			{
				// Negation only swaps sides; if strafeLocation were ever zero, pressing the key
				// would leave it at zero.
				strafeLocation = -strafeLocation;
			}
		}
		
		//general check if the camera is to the left
		else if(Input.GetKey(RightKeyInput) && strafeLocation < Limit)
		{
			// The step is taken per frame, not scaled by time, and can go past Limit by up to one
			// Speed, e.g. 0.8 + 0.5 = 1.3 with Limit 1.
			strafeLocation += Speed;
		}
		
		//general check if the camera is to the right
		else if(Input.GetKey(LeftKeyInput) && strafeLocation > -Limit)
		{
			strafeLocation -= Speed;
		}
		
		//if wall, toggle the set direction just like before we set the newly found direction
		if(strafeLocation != 0 && Physics.Linecast(mc.locationAdjustment.transform.position, mc.straferObject.transform.position, mc.collisionLayerMask))
		{
			if(LeftKeyInput == RightKeyInput)
			{
				// Only a strafer still on the set side swaps it; one already heading back stays.
				if(Vector3.Dot(mc.straferObject.transform.localPosition, mc.player.transform.TransformDirection(1, 0, 0)) * strafeLocation > 0)
					strafeLocation = -strafeLocation;
			}
			else
				strafeLocation = 0;
		}
		
		//lerp towards the set strafe position
		mc.straferObject.transform.localPosition = Vector3.Lerp(mc.straferObject.transform.localPosition, (mc.player.transform.TransformDirection(1, 0, 0) * strafeLocation), (Time.deltaTime) * SmoothSpeed);
		
		//track lock the camera's distance "y" location
		//store off the original y position
		Vector3 straferPosition;
		float storedY = strafeY;
		straferPosition = mc.straferObject.transform.localPosition;
		straferPosition.y = storedY;
		mc.straferObject.transform.localPosition = straferPosition;
	}
	
	
	public virtual void StrafeSwap ()
	{
		strafeLocation = -strafeLocation;
	}
}
