/*
 * Turns MasterCamera's rotationObject with the mouse while a button is held, or after a click when
 * clickToToggle is on. Each Update first eases the object back toward angles saved at the press if
 * a return window is open. It then handles press and release, and finally adds mouse deltas to the
 * tracked yaw and pitch. ButtonHorizontal and ButtonVertical hold each axis's sensitivity and
 * angle limits.
 */
using UnityEngine;

[System.Serializable]
public class ButtonHorizontal {
    public float mouseSensitivity;
    public float minimumAngle;
    public float maximumAngle;
    
    public ButtonHorizontal() {
        mouseSensitivity = 15;
        minimumAngle = -360;
        maximumAngle = 360;
    }
}
[System.Serializable]
public class ButtonVertical {
    public float mouseSensitivity;
    public float minimumAngle;
    public float maximumAngle;
    
    public ButtonVertical() {
        mouseSensitivity = 15;
        minimumAngle = -60;
        maximumAngle = 60;
    }
}
[System.Serializable]
public class MCButtonLook : MonoBehaviour {
    public string inputButton;
    public bool returnToOnClick;
    public bool clickToToggle;
    public ButtonHorizontal buttonHorizontal;
    public ButtonVertical buttonVertical;
	public float cameraReturnSpeed;
	/// <summary>
	/// Time.time until which the return easing runs; while it is still zero, no return is pending.
	/// </summary>
	private float camTime;
    private float vRotation;
    private float hRotation;
    /// <summary>
    /// Angles captured at the press, in -180..180 form, that the easing turns back to.
    /// </summary>
    private float vReturn;
    private float hReturn;
    private bool toggled;
	MasterCamera mc;
    
    public MCButtonLook() {
        inputButton = "Fire1";
        returnToOnClick = true;
        buttonHorizontal = new ButtonHorizontal();
        buttonVertical = new ButtonVertical();
        cameraReturnSpeed = 10;
    }
    
    void Awake(){
		mc = GetComponent("MasterCamera") as MasterCamera;
    }
    
    void Update() {
		Vector3 angles;
	    if(Time.time < camTime) {
			angles = mc.rotationObject.transform.localEulerAngles;
			angles.y = Mathf.LerpAngle( angles.y, hReturn, Time.deltaTime * cameraReturnSpeed);
			mc.rotationObject.transform.localEulerAngles = angles;
			angles = mc.rotationObject.transform.localEulerAngles;
			angles.x = Mathf.LerpAngle( angles.x, vReturn, Time.deltaTime * cameraReturnSpeed);
			mc.rotationObject.transform.localEulerAngles = angles;
		}
        
        if(returnToOnClick) {
	        // This check runs before the toggle flips further down, so in toggle mode it still
	        // sees toggled as true on the press that ends dragging.
	        if(clickToToggle && toggled && Input.GetButtonDown(inputButton)) {
				// The window scales with the lerp rate: at 60 fps and speed 10, 0.1 / (0.0167 *
				// 10) gives about 0.6 s of easing.
				camTime = Time.time + (0.1f / (Time.deltaTime * cameraReturnSpeed));
	        }
            if(!clickToToggle && Input.GetButtonUp(inputButton)) {
				camTime = Time.time + (0.1f / (Time.deltaTime * cameraReturnSpeed));
	        }
	    }
        
        if(Input.GetButtonDown(inputButton)) {
            if(returnToOnClick && !toggled) {
                // DeltaAngle maps Euler angles to -180..180, so 350 becomes -10 and the tracked
                // values start at the current view and clamp against limits such as -60..60. This
                // is skipped while toggled, so the press that ends a toggle keeps the saved return
                // angles.
                hRotation = Mathf.DeltaAngle(0, mc.rotationObject.transform.localEulerAngles.y);
                vRotation = Mathf.DeltaAngle(0, mc.rotationObject.transform.localEulerAngles.x);
                hReturn = Mathf.DeltaAngle(0, mc.rotationObject.transform.localEulerAngles.y);
                vReturn = Mathf.DeltaAngle(0, mc.rotationObject.transform.localEulerAngles.x);
            }
            
            if(clickToToggle) toggled = !toggled;
        }
        
        if(Input.GetButton(inputButton) || toggled == true) {
			hRotation += Input.GetAxisRaw("Mouse X") * buttonHorizontal.mouseSensitivity;
			hRotation = mc.AngleClamp(hRotation, buttonHorizontal.minimumAngle, buttonHorizontal.maximumAngle);
			angles = mc.rotationObject.transform.localEulerAngles;
			angles.y = hRotation;
			mc.rotationObject.transform.localEulerAngles = angles;
			
			// Mouse Y is subtracted while Mouse X is added, so the vertical axis has the opposite
			// sign convention.
			vRotation -= Input.GetAxisRaw("Mouse Y") * buttonVertical.mouseSensitivity;
			vRotation = mc.AngleClamp(vRotation, buttonVertical.minimumAngle, buttonVertical.maximumAngle);
			angles = mc.rotationObject.transform.localEulerAngles;
			angles.x = vRotation;
			mc.rotationObject.transform.localEulerAngles = angles;
        }
    }
}
