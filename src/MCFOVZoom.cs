/*
 * Holding the zoom key moves the MasterCamera toward cameraDistanceOnFOVZoom and eases the main
 * camera's field of view toward a target that the mouse wheel adjusts. Releasing the key restores
 * the saved FOV and distance at once. MCScroll's wheel scrolling is turned off while the key is
 * down, so the wheel drives the FOV instead.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MCScroll))]
public class MCFOVZoom : MonoBehaviour {
    MasterCamera mc;
	public string zoomKey;
	public int initialZoomFOV;
	public int minZoomFOV;
	public int maxZoomFOV;
	public float FOVSpeed;
	public float FOVMouseSpeed;
	public float cameraDistanceOnFOVZoom;
	public float cameraMoveSpeed;
	private float cameraScrollCorrectionSensitivity;
	private int returnFOV;
	private float returnDistance;
	private int targetFOV;
	private bool wheelScrollingEnabled;
	
	public MCFOVZoom() {
		zoomKey = "f";
		initialZoomFOV = 40;
		minZoomFOV = 40;
		maxZoomFOV = 10;
		FOVSpeed = 5;
		FOVMouseSpeed = 5;
		cameraMoveSpeed = 15;
		cameraScrollCorrectionSensitivity = 0.5f;
	}
	
	void Start()	{
		mc = (MasterCamera)GetComponent(typeof(MasterCamera));
    }
	
	void Update()	{
	
		// Each wheel step while the key is held moves the target by FOVMouseSpeed, e.g. 40 to 35;
		// the bound is checked on the value before the step.
		if(Input.GetKey(zoomKey) && Input.GetAxis("Mouse ScrollWheel") > 0 && targetFOV >= maxZoomFOV) targetFOV = (int)(targetFOV - FOVMouseSpeed); 
		else if(Input.GetKey(zoomKey) && Input.GetAxis("Mouse ScrollWheel") < 0 && targetFOV <= minZoomFOV) targetFOV = (int)(targetFOV + FOVMouseSpeed);
	
		if(Input.GetKeyDown(zoomKey))	{
	        // The earlier setting is kept, so release only turns back on scrolling that was on.
	        wheelScrollingEnabled = ((MCScroll)gameObject.GetComponent(typeof(MCScroll))).enableWheelScrolling;
	        if(wheelScrollingEnabled) ((MCScroll)gameObject.GetComponent(typeof(MCScroll))).enableWheelScrolling = false;
	        
			// Cast to int, so a FOV of 60.7 is restored as 60.
			returnFOV = (int)Camera.main.fieldOfView;
			returnDistance = mc.preferredDistance;
			targetFOV = initialZoomFOV;
		}
		
		if(Input.GetKey(zoomKey))	{
			mc.preferredDistance = Mathf.Lerp(mc.preferredDistance, cameraDistanceOnFOVZoom, Time.deltaTime * cameraMoveSpeed);
			Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, targetFOV, Time.deltaTime * FOVSpeed);
		}
		
		if(Input.GetKeyUp(zoomKey))	{
		    if(wheelScrollingEnabled) ((MCScroll)gameObject.GetComponent(typeof(MCScroll))).enableWheelScrolling = true;
		    
			mc.preferredDistance = returnDistance;
			Camera.main.fieldOfView = returnFOV;
		}
	}
}
