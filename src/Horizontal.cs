using UnityEngine;

//provide camera horizontal controls

[System.Serializable]

public class Horizontal
{
	public Horizontal ()
	{
		// The default ±360 range allows a full turn in either direction.
		mouseSensitivity = 15;
		minimumAngle = -360;
		maximumAngle = 360;
	}
	
	//mouse sensitivity
	public float mouseSensitivity;
	
	//minimum angle
	public float minimumAngle;
	
	//maximum angle
	public float maximumAngle;
}
