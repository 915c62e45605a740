/*
 * Makes a drone chase the object named "Lander v3" with repeated timed pushes, and pushes that
 * object down when a particle collision involves it. UpdateDistance refreshes a cached squared
 * distance every 2 seconds. MoveTowardPlayer reads it every second, so it may use a value up to 2
 * seconds old, or 0 before the first refresh.
 */
using UnityEngine;

public class ChaserDrone : MonoBehaviour {
	private GameObject playerObject;
	private bool closeEnough = false;
	private Vector3 offset;
	private float distance;
	private float size;
	private float lastDistance;

	void Start () {
		playerObject = GameObject.Find("Lander v3");
		InvokeRepeating("TestLocation", 5, 5);	//start moving after five seconds
		InvokeRepeating ("UpdateDistance", Random.Range(0.1f,0.9f), 2);
		InvokeRepeating ("MoveTowardPlayer",Random.Range(0.1f,0.9f), 1);
		renderer.material.color = new Color(Random.Range(0.8f,0.95f),Random.Range(0.8f,0.95f),Random.Range(0.8f,0.95f));
		transform.localScale = transform.localScale * Random.Range (0.8f,1.2f);
	}

	void Update () {
		
	}

	void UpdateDistance () {
		offset = playerObject.transform.position - transform.position;
		distance = offset.sqrMagnitude;
	}

	void MoveTowardPlayer () {
		Vector3 towardPlayer = playerObject.transform.position - gameObject.transform.position;
		towardPlayer.Normalize();
		// The squared distance is capped at 3200, so the push ranges from 70 up to about 193 (70 +
		// 3200/26).
		if(distance > 3200) distance = 3200;
		rigidbody.AddForce(towardPlayer * (70 + (distance/26)));
	}

	void TestLocation () {
		transform.localPosition = transform.localPosition + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f));
	}
	void OnParticleCollision (GameObject other) {
		if(other == playerObject) playerObject.rigidbody.AddForce(new Vector3(0f, -1000f, 0f));
	}
}
