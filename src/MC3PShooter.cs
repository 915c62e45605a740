using UnityEngine;

[System.Serializable]

[ExecuteInEditMode]

//Third person pre-configured camera rig script

public class MC3PShooter : MonoBehaviour 
{
	//Import default MasterCamera script when component is added first time
	private MasterCamera mc;
	private MCScroll scroll;
	private Component[] components;
	
	/// <summary>
	/// Also runs in edit mode and deletes every other MonoBehaviour on this object, including
	/// earlier camera settings.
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
		mc = GetComponent("MasterCamera") as MasterCamera;
		//setup default camera settings
		mc.cameraRotationMode = CameraRotation.MouseHorizontalAndVertical;
		mc.smooth.Location = 15;
		mc.smooth.Rotation = 5;
		mc.horizontal.minimumAngle = -360;
		mc.horizontal.maximumAngle = 360;
		mc.vertical.minimumAngle = -60;
		mc.vertical.maximumAngle = 60;
		mc.preferredDistance = 5;
		
		//Import default MCScroll script when component is added first time
		gameObject.AddComponent(typeof(MCScroll));
		scroll = GetComponent("MCScroll") as MCScroll;
		//setup default shooter settings
		scroll.toggleDistance.enableToggleDistance = true;
		scroll.enableCameraCollision = true;
		scroll.meshHiding.enableMeshHiding = true;
		//scroll.meshHiding.meshObject = initialize in player code on startup
		
		//Enable shooter mode extras provided in this package
		gameObject.AddComponent("MCStrafe");
		//initialize keys through player code on startup
	}
	
	//after all objects have been initialized...
	//destroy this initialization script
	public virtual void LateUpdate ()
	{
		//im my GUI, removing the script cause warning during Awake() so postpone action
		Object.DestroyImmediate(this);
	}
}
