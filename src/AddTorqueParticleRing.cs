/*
 * Gives the rigidbody one random spin about world up at start.
 */
using UnityEngine;

public class AddTorqueParticleRing : MonoBehaviour {	
	void Start () {
		rigidbody.AddTorque(Vector3.up * Random.Range (-1f, -2f));
	}

	void Update () {
	
	}
}
