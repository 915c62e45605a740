/*
 * Snaps the MasterCamera on the same object to a preset distance and rotation whenever the set key
 * is pressed.
 */
using UnityEngine;

[System.Serializable]

public class MCSetView : MonoBehaviour 
{
	public MCSetView () 
	{
		horizontalRotation = 30;
		verticalRotation = 60;
		setDistance = 5f;
		setKey = "r";
	}
	
	public float horizontalRotation;
	public float verticalRotation;
	public float setDistance;
	public string setKey;

	private MasterCamera mc;
	
	
	public virtual void Awake () 
	{	
		//get access to component "MasterCamera"
		mc = GetComponent("MasterCamera") as MasterCamera;
	}
	
	public virtual void Update () 
	{
		// GetKeyDown is true only on the frame the key goes down, so holding the key applies the
		// preset once.
		if(Input.GetKeyDown(setKey))
		{
			mc.preferredDistance = setDistance;
			mc.SetVerticalRotation(verticalRotation);
			mc.SetHorizontalRotation(horizontalRotation);
		}
	}
}
