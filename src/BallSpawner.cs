/*
 * Drops a batch of 40 balls around this object with a sound. The first batch comes 3 to 9 seconds
 * after start, and later ones every 15 to 25 seconds. Update compares the time with nextSpawnTime
 * and calls Drop, which spawns the balls with random size, colour and spin. Each ball destroys
 * itself after 35 seconds.
 */
using UnityEngine;

public class BallSpawner : MonoBehaviour {
	public GameObject ballPrefab;
	private GameObject clone;
	private float lastSpawnTime;
	private float nextSpawnTime;
	private float rndSize;

	void Start () {
		lastSpawnTime = Time.time;
		nextSpawnTime = lastSpawnTime + Random.Range(3f,9f);
	}

	void Update () {
		if(Time.time > (nextSpawnTime)) {
			lastSpawnTime = Time.time;
			nextSpawnTime = lastSpawnTime + Random.Range(15f,25f);
			Drop ();
		}
	}

	void Drop () {
		audio.pitch = Random.Range (0.65f, 1.15f);
		audio.volume = Random.Range (0.7f, 0.9f);
		audio.Play();
		for(int i = 0; i < 40; i++) {
			// Integer Random.Range excludes its maximum, so offsets run from -55 to 54 and from
			// -33 to 32.
			clone = Instantiate(ballPrefab, gameObject.transform.position + new Vector3(Random.Range(-55,55),Random.Range(-33,33),Random.Range(-55,55)), Quaternion.identity) as GameObject;
			clone.rigidbody.AddTorque (new Vector3(Random.Range(-3,3),Random.Range(-3,3),Random.Range(-3,3)));
			rndSize = Random.Range(2.5f, 8f);
			clone.transform.localScale = new Vector3(rndSize,rndSize,rndSize);
			clone.renderer.material.color = new Color(Random.Range(0.5f,1f),Random.Range(0.5f,1f),Random.Range(0.5f,1f));
			 Destroy(clone, 35);
			}
		lastSpawnTime = Time.time;
		nextSpawnTime = lastSpawnTime + Random.Range(15f, 25f);
	}
}
