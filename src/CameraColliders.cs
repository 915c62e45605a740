using UnityEngine;

//provide camera collision controls by adding collider objects

[System.Serializable]

public class CameraColliders
{
	//up raycast
	public GameObject castUpLocation;
	
	//downward raycast
	public GameObject castDownLocation;
	
	//left raycast
	public GameObject castLeftLocation;
	
	//right raycast
	public GameObject castRightLocation;
}
