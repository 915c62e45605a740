using UnityEngine;

[System.Serializable]

[ExecuteInEditMode]

//RTS 'broken' camera rig script

public class MCRTS : MonoBehaviour 
{
	//Import default MasterCamera script when component is added first time
	private MasterCamera mc;
	private Component[] components;
	
	/// <summary>
	/// Also runs in edit mode. Every other MonoBehaviour on this object is deleted before the rig
	/// is rebuilt.
	/// </summary>
	public virtual void Awake () 
	{
		//destroy all component scripts on gameObject except for initialized component
		//cannot use the removecomponent function during the Awake() initialization, and this is a work-around
		components = gameObject.GetComponents(typeof(MonoBehaviour));
		for(int i = 0; i<components.Length; i++)
		{
			if(components[i] != this)
				Object.DestroyImmediate(components[i]);
		}
		
		//Import default MasterCamera script when component is added first time
		gameObject.AddComponent(typeof(MasterCamera));
		//import MCLOSFade.cs
		gameObject.AddComponent(typeof(MCLOSFade));
		
		//get master camera component object reference
		mc = GetComponent("MasterCamera") as MasterCamera;
		//player.script.js contains the initialization instructions, setup default camera settings
		mc.cameraRotationMode = CameraRotation.None;
		//player.script.js contains the initialization instructions, preferred distance, etc.
		mc.horizontal.minimumAngle = 60;
		mc.horizontal.maximumAngle = 60;
		mc.vertical.minimumAngle = 60;
		mc.vertical.maximumAngle = 60;
        mc.preferredDistance = 15;
	}
	
	//after all objects have been initialized...
	//destroy this initialization script
	public virtual void LateUpdate ()
	{
		//im my GUI, removing the script cause warning during Awake() so postpone action
		Object.DestroyImmediate(this);
	}
}
