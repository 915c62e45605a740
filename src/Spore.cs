using UnityEngine;

[System.Serializable]
public class Spore : MonoBehaviour {
	
	public float power = 0.01f; // Speed
	public UnityEngine.GameObject motherPrefab; // Unused mother prefab
	
	public GameObject closestEnemy;
	
	/// <summary>
	/// The seed lasts 0.5 seconds whatever happens, so a hit must come within that time.
	/// </summary>
	public virtual void Start () {
	
		// This is how long the seed should stay around until it decays
		Destroy(gameObject, 0.5f);
		
		// Get enemies on screen
		closestEnemy = FindClosestEnemy();

		// Shoot toward enemies if active
		if(closestEnemy) {
			// Aim first so that forward points at the player before the push.
			transform.LookAt(closestEnemy.transform.position);
			Vector3 fwd = transform.forward;
			// This is the only push, given once at spawn.
			rigidbody.AddForce(fwd * power);
		}
	}
	
	// Find enemy with the shortest distance to myself, used to rush people
	public virtual GameObject FindClosestEnemy() {
	GameObject[] gos = null;
	gos = GameObject.FindGameObjectsWithTag("Player");
	GameObject closest = null; 
	float distance = Mathf.Infinity; 
	Vector3 position = transform.position; 
	// Iterate through them and find the closest one
	foreach (GameObject go in gos)
	 { 
	   Vector3 diff = (go.transform.position - position);
	   float curDistance = diff.sqrMagnitude; 

	   if (curDistance < distance) 
	   { closest = go; 
		 distance = curDistance; } }
	// Null when nothing is tagged Player, and then the seed is never pushed.
	return closest; 
	}

	// Collision handling:
	public virtual void OnCollisionEnter (Collision theCollision) {
 		// Each hit on a Mother raises the parent's eaten count, which decides when it rests.
 		if (theCollision.gameObject.tag == "Mother") {
			theOracle.herderMotherPool.UnSpawn(theCollision.gameObject);
			transform.parent.GetComponent<Amoeba>().numEaten++;
		}
	}
}
