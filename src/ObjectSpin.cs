/*
 * Resets local rotation at start, then spins at the set degrees per second on each axis.
 */
using UnityEngine;

public class ObjectSpin : MonoBehaviour {
	public float DegreesX = 0.0f;
	public float DegreesY = 0.0f;
	public float DegreesZ = 0.0f;
 
	void Start () {
		transform.localRotation = Quaternion.identity;
	}
   
	void Update () {
    	transform.Rotate (DegreesX * Time.deltaTime, DegreesY * Time.deltaTime, DegreesZ * Time.deltaTime);
	}
}
