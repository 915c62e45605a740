/*
 * While Thrust is held, pushes the rigidbody along its local up axis, scaled by frame time.
 */
using UnityEngine;

public class ThrustBooster : MonoBehaviour {
	
	public float thrustPower = 400;
	public float thrust;

	void Start () {
	
	}

	void Update () {
		if(Input.GetButton("Thrust")){
			thrust = thrustPower * Time.deltaTime;
			rigidbody.AddForce(thrust * transform.up);
		}
	}
}
