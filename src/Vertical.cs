using UnityEngine;

//provide camera vertical controls

[System.Serializable]

public class Vertical
{
	public Vertical ()
	{
		// The default keeps vertical tilt within ±60 degrees.
		mouseSensitivity = 15;
		minimumAngle = -60;
		maximumAngle = 60;
	}
	
	//mouse sensitivity
	public float mouseSensitivity;
	
	//minimum angle
	public float minimumAngle;
	
	//maximum angle
	public float maximumAngle;
}
