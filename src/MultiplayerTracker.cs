/*
 * Frames a group of targets for the MasterCamera found on MasterCameraRig. Each frame it moves
 * itself to an averaged target position and faces the first target. It then gives the rig a
 * preferred distance and a yaw. Awake caches that camera and sets rotX midway between its vertical
 * angle limits.
 */
using UnityEngine;

public class MultiplayerTracker : MonoBehaviour {

	public GameObject[] targets;
	public float camBufferDistance = 3;
	public float camAngleAdjustment;
	private Vector3 targetPosBuffer = new Vector3(0,0,0);
	private float camDistance;
	private float camDistanceBuffer;
	private float rotX;
	private MasterCamera mc;

	void Awake(){
		mc = GameObject.Find("MasterCameraRig").GetComponent("MasterCamera") as MasterCamera;
		rotX = (mc.vertical.minimumAngle + mc.vertical.maximumAngle)/2;
	}

	void Update () {
		camDistance = 0;
		for(int i=0; i < targets.Length; i++) {
			targetPosBuffer += targets[i].transform.position;
			if(i < targets.Length-1) {
				// Only pairs with j > i are compared, and the largest separation between any two
				// targets is kept. With one target it stays 0, so the distance is just
				// camBufferDistance.
				for(int j = i+1; j < targets.Length; j++) {
					camDistanceBuffer = (targets[i].transform.position - targets[j].transform.position).magnitude;
					if(camDistanceBuffer > camDistance) camDistance = camDistanceBuffer;
				}
			}
		}
		camDistance += camBufferDistance;
		targetPosBuffer /= targets.Length + 1;

		gameObject.transform.position = targetPosBuffer;
		transform.LookAt (targets[0].transform);

		mc.preferredDistance = camDistance;

		mc.transform.eulerAngles = new Vector3 (mc.transform.eulerAngles.x, transform.eulerAngles.y, mc.transform.eulerAngles.z);
		Vector3 rotationAngles = mc.rotationObject.transform.localEulerAngles;
		// For example, 2 targets with no adjustment give a yaw of 90 degrees.
		rotationAngles.y = 45 * targets.Length + camAngleAdjustment; //turn player right on map by 45 degrees per player
		mc.rotationObject.transform.localEulerAngles = rotationAngles;
	}
}
