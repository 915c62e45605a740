using UnityEngine;

[System.Serializable]
public class MCCursorLock : MonoBehaviour {
	public string cursorLockKey;
	public bool disableRotOnUnlock;
	public bool lockOnDefault;
	private MasterCamera mc;
	/// <summary>
	/// Holds the rotation mode to restore when the cursor locks again.
	/// </summary>
	private CameraRotation rotModeBuffer;
	
	public MCCursorLock() {
		cursorLockKey = "g";
		disableRotOnUnlock = true;
	}
	
	void Awake () {
		mc = GetComponent("MasterCamera") as MasterCamera;
		
		rotModeBuffer = mc.cameraRotationMode;
		Screen.lockCursor = lockOnDefault;
	}
	
	void Update ()  {
		if(Input.GetKeyDown(cursorLockKey)) {
			Screen.lockCursor = !Screen.lockCursor;
			// Unlocking saves the current mode and disables rotation; locking restores the saved
			// one. Without disableRotOnUnlock the mode is left alone.
			if(disableRotOnUnlock && !Screen.lockCursor) {
				rotModeBuffer = mc.cameraRotationMode;
				mc.cameraRotationMode = CameraRotation.None;
			} else if(disableRotOnUnlock) {
				mc.cameraRotationMode = rotModeBuffer;
			}
		}
	}
}
